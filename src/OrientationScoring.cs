/*
 * Turns pointing deviation angles into coins, keeping the latest award and a running total until
 * reset.
 */
using UnityEngine;

public class OrientationScoring {

    private int totalCoins;
    private int currentEarnedCoin;

    public OrientationScoring()
    {
       
    }

    /// <summary>
    /// Example: 45 fails the first test and passes the second, so 1 coin is recorded and added to
    /// the total.
    /// </summary>
    public void UpdateScore(float deviationAngle_)
    {
        int coin = 0;

        // Angles up to 30 earn 2 coins, above 30 up to 90 earn 1, above 90 earn 0.
        if (deviationAngle_ <= 30)
        { coin = 2; }

        else if (deviationAngle_ > 30 && deviationAngle_ <= 90)
        { coin = 1; }

        else if (deviationAngle_ > 90)
        { coin = 0; }

        currentEarnedCoin = coin;
        totalCoins += coin;

    }

    public int TotalCoin
    {
        get { return totalCoins; }
    }

    public int CurrentEarnedCoin
    {
        get { return currentEarnedCoin; }
    }

    /// <summary>
    /// Clears only the latest award and leaves the running total.
    /// </summary>
    public void ResetCurrentEarnedCoin()
    {
        currentEarnedCoin = 0;
    }

    public void ResetCoins()
    {
        currentEarnedCoin = 0;
        totalCoins = 0;

    } 

}
