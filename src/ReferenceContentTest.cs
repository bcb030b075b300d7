/*
 * Logs the number of alloChallenges in the assigned Content on start.
 */
using UnityEngine;

public class ReferenceContentTest : MonoBehaviour
{
    public Content contentref;	
	void Start ()
    {
        Debug.Log(contentref.alloChallenges.Length);
    }
}
