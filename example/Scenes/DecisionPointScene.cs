// Stands in for the Unity scene "Egocentic_DecisionPoint" (the Navigation and Landmarks trainings):
// EgoDecisions with its five maze-piece prefabs, from which Controller lays each route piece by piece.
using UnityEngine;
using static TrainingScenes;

public static class DecisionPointScene
{
    const float C = Cell;

    public static void Build()
    {
        var ego = new GameObject("EgoDecisions").AddComponent<EgoDecisions>();

        ego.startPrefab = Piece("Start");
        Part("Start_Location", ego.startPrefab, 0, 1, 1);
        Part("Attach1", ego.startPrefab, 0, 0, C);

        // After a junction the route goes on through a straight piece, which holds the coin.
        ego.straightPrefab = Piece("Straight");
        Trigger("Coin", ego.straightPrefab, 0, 1, C / 2, 3);
        Part("Attach1", ego.straightPrefab, 0, 0, C);

        // Attach1 is the left exit and Attach2 the right one: on an 'R' the dead end goes left.
        ego.junctionPrefab = Piece("Junction");
        Shown(Part("Landmark", ego.junctionPrefab, 0, 2, C));
        Part("Attach1", ego.junctionPrefab, -C / 2, 0, C / 2, -90);
        Part("Attach2", ego.junctionPrefab, C / 2, 0, C / 2, 90);

        // Controller renames child 5, the dead end's corridor, after its junction (e.g. "l0").
        ego.deadEndPrefab = Prefab("DeadEnd", "EgoSeq");
        foreach (var wall in new[] { "Floor", "WallLeft", "WallRight", "WallEnd", "Ceiling" })
            Part(wall, ego.deadEndPrefab, 0, 0, 0);
        Trigger("Corridor", ego.deadEndPrefab, 0, 1, C / 2, 3, "WrongWay");

        ego.finishPrefab = Piece("Finish");
        Shown(Part("Landmark", ego.finishPrefab, 0, 2, C));
        Trigger("Finish", ego.finishPrefab, 0, 1, C / 2, 3);
    }

    // Every piece's root is tagged EgoSeq, so the Landmarks demo route can be removed as a whole.
    static GameObject Piece(string name)
    {
        var piece = Prefab(name, "EgoSeq");
        Part("Waypoint", piece, 0, 2, C / 2);
        return piece;
    }
}
