/*
 * Holds the ego and allo challenge arrays, and All returns a new array that joins them with the
 * ego entries first.
 */
using System;

[Serializable]
public class Content
{
    public const int alloMapLandmarkCount = 46;
    public const int egoLandmarkCount = 46;
    
    public Challenge[] egoChallenges;
    public Challenge[] alloChallenges;

    public Challenge[] All()
    {
        var challenges = new Challenge[egoChallenges.Length + alloChallenges.Length];
        Array.Copy(egoChallenges, challenges, egoChallenges.Length);
        // With 3 ego challenges, the allo entries start at index 3.
        Array.Copy(alloChallenges, 0, challenges, egoChallenges.Length, alloChallenges.Length);
        
        return challenges;
    }
}
