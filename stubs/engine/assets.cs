// Stand-in for Unity's assets and renderers (Sprite, AudioClip, TextAsset, Animator, SpriteRenderer, AudioSource, AudioMixer,
// Material, ParticleSystem, LineRenderer, Light2D, Tilemap, rule tiles, Gizmos) and the inspector attributes.
// Not Unity: nothing is drawn or heard; each keeps the state the scripts set and read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder for art: one world unit square, no pixels.</summary>
    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite measures one unit square here, while Unity derives a sprite's bounds from
        /// its texture rect and pixels per unit.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; a blank placeholder is one second of silence.</summary>
        public float length { get; set; } = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text ?? ""; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string property, float value) => values[property] = value;
        public void SetInt(string property, int value) => values[property] = value;
        public void SetColor(string property, Color value) => values[property] = value;
        /// <summary>
        /// A property never set reads 0 here, while Unity returns the value the material or its
        /// shader holds.
        /// </summary>
        public float GetFloat(string property) => values.TryGetValue(property, out object v) ? Convert.ToSingle(v) : 0f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        /// <summary>
        /// This is a plain field, so after Instantiate a copied renderer shares the original's
        /// Material. In Unity, reading renderer.material gives each renderer its own instance.
        /// </summary>
        public Material material = new Material();
        /// <summary>Whether the main camera sees it (set as a frame is drawn).</summary>
        public bool isVisible { get; internal set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = Vector2.one;
        public Bounds bounds => new Bounds(transform.position, sprite != null ? Vector3.Scale(sprite.bounds.size, transform.lossyScale) : Vector3.zero);
    }

    public sealed class LineRenderer : Renderer
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public float startWidth = 1f;
        public float endWidth = 1f;
        readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points.TryGetValue(index, out Vector3 p) ? p : Vector3.zero;
    }

    /// <summary>Keeps parameters; GetBool/GetFloat/GetInteger read them back; Play/SetTrigger are recorded.</summary>
    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<string> played = new List<string>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        /// <summary>
        /// No state machine runs here, so Play and SetTrigger are only logged in played and change
        /// nothing that the Get methods report.
        /// </summary>
        public void SetTrigger(string name) => played.Add(name);
        public void Play(string state) => played.Add(state);
        public void Play(string state, int layer) => played.Add(state);
        public void Play(string state, int layer, float normalized_time) => played.Add(state);
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        bool playing;
        float started;
        /// <summary>As Unity: from Play until the clip's length has passed in real time (for ever when looping), or Stop.</summary>
        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - started < clip.length);
        public void Play() { playing = clip != null; started = Time.unscaledTime; }
        public void Stop() => playing = false;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class Canvas : Behaviour
    {
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute() { }
        public TextAreaAttribute(int min_lines, int max_lines) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menu_name) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted and true is returned, while Unity returns false for a parameter the
        /// mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public sealed class Light2D : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject
    {
    }

    public sealed class Tilemap : Behaviour
    {
        /// <summary>
        /// The body is empty, while Unity redraws every tile.
        /// </summary>
        public void RefreshAllTiles() { }
    }
}

namespace UnityEngine
{
    /// <summary>The Tilemap Extras rule tile bases that src/UnityEngine/RuleTile.cs builds on; no rules run here.</summary>
    public class RuleTile : Tilemaps.TileBase
    {
        public virtual Type m_NeighborType => typeof(RuleTile);
    }

    public class HexagonalRuleTile : RuleTile
    {
    }
}
