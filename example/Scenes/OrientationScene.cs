// Stands in for the Unity scene "Egocentric_Orientation_Loadout" (the Orientation training): OriLoadout
// with its six corridor prefabs, OriManager, OriUI, the pointing stick and the point to point at.
using UnityEngine;
using static TrainingScenes;

public static class OrientationScene
{
    const float C = Cell;

    public static void Build()
    {
        var load = new GameObject("OriLoadout").AddComponent<OriLoadout>();

        load.OristartPrefab = Prefab("OriStart");
        Part("PlayerStartLocation", load.OristartPrefab, 0, 1, 1);
        Part("Attach", load.OristartPrefab, 0, 0, C);

        load.OristraightPrefab = Corridor("OriStraight", 0, C, 0);
        load.OriLeftPrefab = Corridor("OriLeft", -C / 2, C / 2, -90);
        load.OriRightPrefab = Corridor("OriRight", C / 2, C / 2, 90);

        load.OriMeasurePointPrefab = Prefab("OriMeasurePoint");
        Trigger("MeasuringPoint", load.OriMeasurePointPrefab, 0, 1, 3, 3);
        Trigger("DirectionHider", load.OriMeasurePointPrefab, 0, 1, 8, 2);
        Part("Attach", load.OriMeasurePointPrefab, 0, 0, C);

        load.OrifinishPrefab = Prefab("OriFinish");
        Trigger("Ender", load.OrifinishPrefab, 0, 1, C / 2, 3);

        // OriUI updates before OriManager, so it sees the one-frame states that show and hide its text.
        new GameObject("OriUI").AddComponent<OriUI>();
        new GameObject("OriManager").AddComponent<OriManager>().wallMaterials =
            new[] { new Material { name = "Wall" }, new Material { name = "WallEdge" } };

        // Controller hangs the stick on the player; StickEnd then lies ahead of where it faces.
        var stick = Shown(Part("PointingStick", null, 0, 1, 0));
        Part("StickEnd", stick, 0, 0, 1);
        Shown(Part("Hand", stick, 0.3f, -0.2f, 0.5f));
        // The entrance, which the player points back at.
        Shown(Part("Ego_Ori_OrientationPoint", null, 0, 1, 0));
    }

    // A corridor piece with a poster whose arrow points back to the entrance.
    static GameObject Corridor(string name, float x, float z, float yaw)
    {
        var piece = Prefab(name);
        Shown(Part("Poster", piece, 0, 2, C / 2, 0, "DirectionArrow"));
        Part("Attach", piece, x, 0, z, yaw);
        return piece;
    }
}
