// Stand-in for the Unity engine: scenes. The host registers a builder per scene name
// (Engine.RegisterScene); loading a scene runs it, and what it makes belongs to that scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>A handle; default(Scene) is invalid with buildIndex -1.</summary>
    public struct Scene : IEquatable<Scene>
    {
        private readonly SceneData data;

        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.loaded;
        public bool IsValid() => data != null && data.loaded;

        /// <summary>Root objects (inactive ones too) in creation order.</summary>
        public GameObject[] GetRootGameObjects()
        {
            if (!isLoaded) throw new ArgumentException("The scene is not loaded.");
            var roots = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.transform.parentT == null && go.sceneData == data) roots.Add(go);
            return roots.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public bool Equals(Scene other) => data == other.data;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => data == null ? 0 : data.GetHashCode();
    }

    public static class SceneManager
    {
        public static int sceneCount => Engine.loadedScenes.Count;

        public static Scene GetSceneAt(int index) => new Scene(Engine.loadedScenes[index]);

        public static Scene GetActiveScene() => new Scene(Engine.ActiveScene);

        /// <summary>A loaded scene of that name, else an invalid one.</summary>
        public static Scene GetSceneByName(string name) =>
            new Scene(Engine.loadedScenes.Find(s => s.name == name));

        /// <summary>At once; Single unloads the other scenes (DontDestroyOnLoad objects stay).</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index >= 0) Engine.LoadNow(index, mode);
        }

        /// <summary>The scene is built during the next frame (before its end); then isDone. Null for an unknown name.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0) return null;
            var op = new AsyncOperation();
            Engine.QueueLoad(index, mode, op);
            return op;
        }

        /// <summary>Destroys the objects of the loaded scene with that build index; false if none is loaded.</summary>
        public static bool UnloadScene(int sceneBuildIndex)
        {
            SceneData s = Engine.loadedScenes.Find(x => x.buildIndex == sceneBuildIndex);
            if (s == null || sceneBuildIndex < 0) return false;
            Engine.Unload(s);
            return true;
        }
    }
}
