// Stand-in for the Unity engine: Resources. The art is missing: a texture loads as a blank
// placeholder named after its path; anything else is not found.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T).IsAssignableFrom(typeof(Texture2D))) return (T)(Object)new Texture2D { name = path };
            Debug.LogWarning("Resources.Load: no " + typeof(T).Name + " at '" + path + "' (art missing)");
            return null;
        }
    }
}
