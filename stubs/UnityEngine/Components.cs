// Stand-in for the Unity engine: the camera, UI, sprite and animator components. Nothing is drawn;
// they keep the values the scripts set, for the host to read.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The Camera on the object tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        /// <summary>Wired by the scene, as Unity's inspector does.</summary>
        public Action onClick;
    }
}
