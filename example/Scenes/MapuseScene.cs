// Stands in for the Unity scenes "Allocentric-Mapuse-3x3", "4x4", "5x5" and "6x6" (the Map use
// training): an N×N grid of rooms named Room_A1.. (column letter, row number), each with its target
// dot, start point, landmark and a hitbox covering the room.
using UnityEngine;
using static TrainingScenes;

public static class MapuseScene
{
    public static void Build(int n)
    {
        for (int c = 0; c < n; c++)
            for (int r = 0; r < n; r++)
            {
                var room = Part("Room_" + (char)('A' + c) + (r + 1), null, c * Cell, 0, r * Cell);
                Part("Target_Location", room, 0, 1, 0);
                Part("Start_Location", room, 0, 1, 0);
                Shown(Part("Landmark", room, 0, 2, Cell / 2 - 1));
                Trigger("RoomHitbox", room, 0, 1, 0, Cell - 0.5f);
            }
    }
}
