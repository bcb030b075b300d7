// Stands in for the Unity scenes "Allocentric_Distal_s", "_m" and "_l" (the Distal training, a small,
// medium and large arena): DistCalc, AlloDistal with the distal landmarks, their holders far out and their
// thumbnail holders for the minimap, the local landmark holders of that size, four start/target pairs
// and the location marker.
using UnityEngine;
using static TrainingScenes;

public static class DistalScene
{
    static readonly string[] Sides = { "North", "East", "South", "West" };

    public static void Build(string size)
    {
        float k = size == "s" ? 1 : size == "m" ? 1.5f : 2;
        // Loaded with each round, so its Start resets the walked distance and an abort unloads it.
        new GameObject("DistCalc").AddComponent<DistCalc>();
        var distal = new GameObject("AlloDistal").AddComponent<AlloDistal>();
        distal.landmarkHolders = new Transform[4];
        distal.thumbnailHolders = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            var side = Part("Side-" + Sides[i], null, 0, 0, 0, 90 * i);
            distal.landmarkHolders[i] = Part("LandmarkHolder-" + Sides[i], side, 0, 0, 60 * k).transform;
            distal.thumbnailHolders[i] = Part("ThumbnailHolder-" + Sides[i], side, 0, 30, 25 * k).transform;
            // A start 12 out and its target 4.2 from it: a walk to the centre is between two and
            // four times the straight way.
            var pair = Part("Goal-" + Sides[i], side, 0, 0, 0);
            Part("Start_Location", pair, 0, 1, 12 * k);
            Part("Target_Location", pair, 3 * k, 1, 9 * k);
        }
        distal.landmarkPrefabs = new GameObject[6];
        for (int i = 0; i < 6; i++)
            distal.landmarkPrefabs[i] = Shown(Prefab("DistalLandmark" + (i + 1)));
        distal.thumbnailPrefabs = new GameObject[0];

        // Two layouts of three local landmarks; the first stands in the centre.
        var locals = new GameObject[2];
        for (int v = 0; v < 2; v++)
        {
            float m = v == 0 ? 1 : -1;
            locals[v] = Prefab("LocalLandmarks-" + size + (v + 1), "LocalLM_spawner");
            Shown(Part("LocalLM1", locals[v], 0, 1, 0, 0, "LocalLM"));
            Shown(Part("LocalLM2", locals[v], -8 * k * m, 1, -4 * k, 0, "LocalLM"));
            Shown(Part("LocalLM3", locals[v], 4 * k * m, 1, -8 * k, 0, "LocalLM"));
        }
        distal.localLandmarkHolderSmall = size == "s" ? locals : new GameObject[0];
        distal.localLandmarkHolderMedium = size == "m" ? locals : new GameObject[0];
        distal.localLandmarkHolderLarge = size == "l" ? locals : new GameObject[0];

        // Out of sight until the second penalty moves it onto the target.
        Shown(Part("LocationShowIcon", null, 0, -10, 0));
    }
}
