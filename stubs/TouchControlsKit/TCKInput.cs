// Stand-in for the Touch Controls Kit (TouchControlsKit): the on-screen controls' axes and buttons,
// as the host sets them. No touch screen: the host plays the player's thumbs.
using System.Collections.Generic;

namespace TouchControlsKit
{
    public enum AxisType { X, Y }

    public static class TCKInput
    {
        static readonly Dictionary<(string, AxisType), float> axes = new Dictionary<(string, AxisType), float>();
        static readonly HashSet<string> pressed = new HashSet<string>();

        public static float GetAxis(string controllerName, AxisType axis) => axes.TryGetValue((controllerName, axis), out float v) ? v : 0;
        /// <summary>True in the frame after the host pressed the button.</summary>
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static void SetAxis(string controllerName, AxisType axis, float value) => axes[(controllerName, axis)] = value;
        public static void PressButton(string buttonName) => pressed.Add(buttonName);

        internal static void EndFrame() => pressed.Clear();
        internal static void Reset() { axes.Clear(); pressed.Clear(); }
    }
}
