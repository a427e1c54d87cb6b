// A stand-in for the Unity engine: the old Input Manager and the Input System, answering what the
// host sets instead of reading a device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // The key counts as pressed down during the next frame.
        public static void Press(KeyCode key) => pressed[key] = Engine.frame;

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetKeyDown(KeyCode key) => pressed.TryGetValue(key, out int frame) && frame == Engine.frame;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputActionReference
    {
        public readonly InputAction action = new InputAction();
    }

    public class InputAction
    {
        public struct CallbackContext
        {
        }

        public event Action<CallbackContext> started;

        int pressedFrame = -1;
        int releasedFrame = -1;
        object value;

        // Press and Release count during the next frame.
        public void Press()
        {
            pressedFrame = Engine.frame;
            started?.Invoke(new CallbackContext());
        }

        public void Release() => releasedFrame = Engine.frame;

        public void Set(object value) => this.value = value;

        public bool WasPressedThisFrame() => pressedFrame == Engine.frame;

        public bool WasReleasedThisFrame() => releasedFrame == Engine.frame;

        public T ReadValue<T>() where T : struct => value is T read ? read : default;
    }
}
