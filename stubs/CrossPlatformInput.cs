// Stand-in for Unity's Standard Assets CrossPlatformInputManager (outside code): virtual axes
// registered by name, whose values other scripts read.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        public static bool AxisExists(string name) => axes.ContainsKey(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var a) ? a.GetValue : 0f;

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (axes.ContainsKey(axis.name)) Debug.LogError("There is already a virtual axis named " + axis.name + " registered.");
            else axes.Add(axis.name, axis);
        }

        public static void UnRegisterVirtualAxis(string name) => axes.Remove(name);

        public class VirtualAxis
        {
            public readonly string name;
            public float GetValue { get; private set; }
            public VirtualAxis(string name) { this.name = name; }
            public void Update(float value) => GetValue = value;
            public void Remove() => UnRegisterVirtualAxis(name);
        }
    }
}
