// Stand-in for the touch-controls kit's input manager: it keeps the kit's ControllerData for each
// on-screen control that a finger has touched; the start sets a control's axes.
using System.Collections.Generic;

namespace TouchControlsKit
{
    public static class InputManager
    {
        private static readonly Dictionary<string, ControllerData> controllers = new Dictionary<string, ControllerData>();

        public static float GetAxis(string controllerName, string axisName)
        {
            if (!controllers.TryGetValue(controllerName, out ControllerData data)) return 0;
            return axisName == "Horizontal" ? data.axisX : axisName == "Vertical" ? data.axisY : 0;
        }

        /// <summary>Set by the start: a finger on the control moves its axes.</summary>
        public static void SetAxes(string controllerName, float x, float y)
        {
            controllers[controllerName] = new ControllerData { myName = controllerName, axisX = x, axisY = y };
        }
    }
}
