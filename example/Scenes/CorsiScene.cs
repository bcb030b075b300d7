// Stands in for the Unity scene "Landmark_Corsi" (the Configuration training): Corsi_Init with nine
// locations on a grid and the Order1..Order9 and Orderx prefabs (bumpers Bumper1..Bumper9, BumperX).
using UnityEngine;
using static TrainingScenes;

public static class CorsiScene
{
    public static void Build()
    {
        var corsi = new GameObject("Corsi_Init").AddComponent<Corsi_Init>();
        corsi.CorsiLocs = new Transform[9];
        for (int i = 0; i < 9; i++)
            corsi.CorsiLocs[i] = Part("CorsiLoc" + (i + 1), corsi.gameObject, (i % 3 - 1) * Cell, 0, (i / 3 - 1) * Cell).transform;

        var orders = new GameObject[10];
        for (int k = 0; k < 10; k++)
        {
            string n = k < 9 ? (k + 1).ToString() : "x";
            orders[k] = Prefab("Order" + n);
            Shown(Trigger("Bumper" + n.ToUpper(), orders[k], 0, 1, 0, 3));
        }
        corsi.Order1 = orders[0]; corsi.Order2 = orders[1]; corsi.Order3 = orders[2];
        corsi.Order4 = orders[3]; corsi.Order5 = orders[4]; corsi.Order6 = orders[5];
        corsi.Order7 = orders[6]; corsi.Order8 = orders[7]; corsi.Order9 = orders[8];
        corsi.Orderx = orders[9];

        Part("PlayerStartLocation", null, 0, 1, -2 * Cell);
    }
}
