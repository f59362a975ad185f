// Stand-in for Unity's engine: what draws, animates and plays sound keeps its values and draws,
// animates and plays nothing. AudioSource records the names of the clips it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        /// <summary>A blank shader of that name; null for an empty name.</summary>
        public static Shader Find(string name) { return string.IsNullOrEmpty(name) ? null : new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            if (!_ids.TryGetValue(name, out int id)) _ids[name] = id = _ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> _floats = new Dictionary<int, float>();

        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader; }

        public void SetFloat(int nameID, float value) { _floats[nameID] = value; }
        public float GetFloat(int nameID) { return _floats.TryGetValue(nameID, out float value) ? value : 0; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        Material _material;

        public bool enabled = true;
        public int sortingOrder;

        /// <summary>A renderer always has a material.</summary>
        public Material material
        {
            get { return _material ?? (_material = new Material(Shader.Find("Default"))); }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();

        public void SetBool(string name, bool value) { _bools[name] = value; }
        public bool GetBool(string name) { return _bools.TryGetValue(name, out bool value) && value; }

        /// <summary>No clip consumes a trigger, so it stays set and reads as a bool.</summary>
        public void SetTrigger(string name) { _bools[name] = true; }

        public void SetLayerWeight(int layerIndex, float weight) { _layerWeights[layerIndex] = weight; }
        /// <summary>
        /// A layer that was never set reads 0, including the base layer 0, whose weight in Unity is
        /// always 1.
        /// </summary>
        public float GetLayerWeight(int layerIndex) { return _layerWeights.TryGetValue(layerIndex, out float value) ? value : 0; }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        /// <summary>Stand-in only: the names of the clips played, in order.</summary>
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;

        /// <summary>
        /// A null clip throws here through clip.name, whereas Unity's Play and PlayOneShot do not
        /// throw.
        /// </summary>
        public void Play() { played.Add(clip.name); }

        public void Stop() { }

        public void PlayOneShot(AudioClip clip) { played.Add(clip.name); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}
