// Stand-in for the game engine's static services: time, input, screen, application, settings,
// logging, coroutine waits and inspector attributes.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        A, B, D, F, S, W, Space, Escape
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        public static Vector2 mouseScrollDelta => Engine.scroll;
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        public static bool GetMouseButton(int button) => Engine.buttons[button];
        public static bool GetMouseButtonDown(int button) => Engine.buttonsDown[button];
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static bool fullScreen;
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static Resolution[] resolutions { get; internal set; }
        /// <summary>
        /// This stub builds it from the window's width and height, while Unity reports the
        /// display's current mode, which differs when the player runs in a window.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public enum RuntimePlatform
    {
        LinuxPlayer, WebGLPlayer
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform { get; internal set; }

        /// <summary>
        /// Both calls only log a line in this stub, while Unity's Quit ends the player and OpenURL
        /// opens the address.
        /// </summary>
        public static void Quit() => Engine.Print("quit");
        public static void OpenURL(string url) => Engine.Print("open " + url);
    }

    public static class QualitySettings
    {
        public static int level { get; private set; }

        public static void SetQualityLevel(int index) => level = index;
    }

    public static class RenderSettings
    {
        public static Material skybox = new Material();
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
        public static void LogError(object message) => Engine.Print("error: " + message);
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}
