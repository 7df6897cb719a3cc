// Stand-in for the Unity engine's renderers, camera, audio and animator components (Unity 4
// names). Nothing is drawn or heard: each keeps the state the game sets, for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public void SetVector(string property, Vector4 v) => vectors[property] = v;
        internal Material Copy() { var m = (Material)ShallowCopy(); foreach (var kv in vectors) m.vectors[kv.Key] = kv.Value; return m; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material _material;
        public Material material { get => _material ??= new Material(); set => _material = value; }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Projector : Behaviour { public float orthographicSize = 1f; }
    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { }
    public class AudioClip : Object { }

    /// <summary>Keeps the parameters and the state played; no animation runs.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly HashSet<string> triggers = new HashSet<string>();
        public string state = "";
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }
}
