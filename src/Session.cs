/*
 * Per-play progress through blocks, rounds and coins, and the summary of a finished session.
 */
using System.Collections.Generic;

public class Session
{
    public int blockIndex;
    public int roundIndex;
    public int maxCoinCount;
    public int inventoryCoins;
    public List<int> roundResults = new List<int>();
    public string roundDetails;
}

public class SessionResult
{
    public float percentage;
    public int coinCount;
    public bool passed;
    public int nextblock;
}
