// Registers the stand-ins for the six trainings' Unity scenes (the art is missing, so each holds only
// what the scripts look up) and the few helpers they share.
using UnityEngine;

public static class TrainingScenes
{
    public const float Cell = 10;

    public static void RegisterAll()
    {
        Engine.RegisterScene("Egocentic_DecisionPoint", DecisionPointScene.Build);
        Engine.RegisterScene("Egocentric_Orientation_Loadout", OrientationScene.Build);
        Engine.RegisterScene("Landmark_Corsi", CorsiScene.Build);
        foreach (var size in new[] { "s", "m", "l" })
            Engine.RegisterScene("Allocentric_Distal_" + size, () => DistalScene.Build(size));
        for (int n = 3; n <= 6; n++)
        {
            int size = n;
            Engine.RegisterScene(string.Format("Allocentric-Mapuse-{0}x{0}", n), () => MapuseScene.Build(size));
        }
    }

    // A prefab: an object in no scene whose children are part of it.
    public static GameObject Prefab(string name, string tag = null)
    {
        var go = Engine.NewPrefab(name);
        if (tag != null) go.tag = tag;
        return go;
    }

    // An empty object at a local position, turned by yaw degrees about the vertical axis.
    public static GameObject Part(string name, GameObject parent, float x, float y, float z, float yaw = 0, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        if (tag != null) go.tag = tag;
        return go;
    }

    // A box the player touches when it stands within size/2 of its centre (a trigger collider).
    public static GameObject Trigger(string name, GameObject parent, float x, float y, float z, float size, string tag = null)
    {
        var go = Part(name, parent, x, y, z, 0, tag);
        go.AddComponent<Collider>().size = new Vector3(size, 4, size);
        return go;
    }

    // A visible object: a renderer with a placeholder material named after it.
    public static GameObject Shown(GameObject go)
    {
        go.AddComponent<Renderer>().sharedMaterial = new Material { name = go.name };
        return go;
    }
}
