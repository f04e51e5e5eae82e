// Stand-in for the Unity engine: its values and static services.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here, unlike Unity, where deltaTime is the measured length of each frame. So time
        /// is always frameCount times 0.02.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static int frameCount;
        public static float time => frameCount * deltaTime;
    }

    // What the start sets for the frame: keys and buttons held, buttons pressed, the axes.
    public static class Input
    {
        public static readonly HashSet<string> held = new(), down = new();
        public static readonly Dictionary<string, float> axes = new();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static bool isPlaying = true;

        /// <summary>
        /// Unity's Quit ends the player and leaves isPlaying as it is. Here it only clears the
        /// flag.
        /// </summary>
        public static void Quit() => isPlaying = false;

        public static void OpenURL(string url) => System.Console.WriteLine("open " + url);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loading a scene drops the objects of the one before.
        public static void LoadScene() => GameObject.all.Clear();
    }
}
