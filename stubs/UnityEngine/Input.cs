// Stand-in for Unity's engine: Input, read from the keys that the start holds down each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, F1
    }

    public static class Input
    {
        // Unity's defaults for a keyboard axis: it moves 3 units a second toward its keys' value.
        const float Sensitivity = 3, Gravity = 3;

        static HashSet<string> _next = NewSet(), _held = NewSet(), _previous = NewSet();
        static readonly Dictionary<string, string[]> _axisKeys = new Dictionary<string, string[]>();
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        static HashSet<string> NewSet() { return new HashSet<string>(StringComparer.OrdinalIgnoreCase); }

        /// <summary>Stand-in only: the keys held from the next frame on, by KeyCode name or key string.</summary>
        public static void SetKeys(IEnumerable<string> keys) { _next = new HashSet<string>(keys, StringComparer.OrdinalIgnoreCase); }

        /// <summary>Stand-in only: an axis of the input settings, driven by a negative and a positive key.</summary>
        public static void SetAxis(string axisName, string negative, string positive)
        {
            _axisKeys[axisName] = new[] { negative, positive };
            _axes[axisName] = 0;
        }

        internal static void NextFrame()
        {
            _previous = _held;
            _held = NewSet();
            _held.UnionWith(_next);
            foreach (var axis in _axisKeys)
            {
                float value = _axes[axis.Key];
                float target = (GetKey(axis.Value[1]) ? 1 : 0) - (GetKey(axis.Value[0]) ? 1 : 0);
                if (target != 0 && value * target < 0)
                {
                    value = 0;
                }
                float speed = (target != 0 ? Sensitivity : Gravity) * Time.deltaTime;
                _axes[axis.Key] = value + Mathf.Clamp(target - value, -speed, speed);
            }
        }

        public static bool GetKey(string name) { return _held.Contains(name); }
        public static bool GetKeyDown(string name) { return _held.Contains(name) && !_previous.Contains(name); }
        public static bool GetKeyUp(string name) { return !_held.Contains(name) && _previous.Contains(name); }
        public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(key.ToString()); }

        public static bool anyKeyDown { get { return _held.Any(k => !_previous.Contains(k)); } }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static float GetAxis(string axisName) { return _axes.TryGetValue(axisName, out float value) ? value : 0; }
    }
}
