/*
 * Serializable challenge data: a name and type, map sets of scene names with a minimap camera
 * size, blocks of rounds that each hold a map set index, a parameter and a map mode, fog settings
 * and scramble scene lists.
 */
using System;
using UnityEngine;

[Serializable]
public class Challenge
{
    public string name;
    public ChallengeType type;
    public MapSet[] maps;
    public ChallengeBlock[] blocks;
    public float fogNear;
    public float fogFar;
    public Color fogColor;
    public ScambleMap[] scrambles;
}

[Serializable]
public class MapSet
{
    public string[] sceneNames;
    public float minimapCameraSize;
}

[Serializable]
public class ScambleMap
{
    public string[] scramblesceneNames;
}

[Serializable]
public class ChallengeBlock
{
   public ChallengeRound[] rounds;
}

[Serializable]
public class ChallengeRound
{
    public int mapSetIndex;
    public int param;
    public MapMode mapMode;
}
