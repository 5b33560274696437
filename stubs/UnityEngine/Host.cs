// A stand-in for the Unity engine, not the engine. Host is the player's part (not Unity API): it
// runs the scripts' frames, loads an empty level and reports collisions. The rest is what the
// scripts ask of the engine and the device, set by the host or recorded for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static List<GameObject> Scene = new List<GameObject>();
        public static List<string> Sounds = new List<string>();
        public static int Vibrations;
        // GUI coordinates (top left): a click for the next frame only, and a mouse held down.
        public static Vector2? Click;
        public static Vector2? Hold;
        internal static List<Object> destroyed = new List<Object>();

        public static void LoadLevel(int index)
        {
            Scene.Clear();
            Sounds.Clear();
            Vibrations = 0;
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevel = index;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            Send("FixedUpdate");
            Send("Update");
            foreach (Animation animation in Live<Animation>())
            {
                animation.Advance(deltaTime);
            }
            // OnGUI runs once for each event of the frame: a layout pass, then the repaint that
            // draws and answers the mouse.
            Event.current.type = EventType.Layout;
            Send("OnGUI");
            Event.current.type = EventType.Repaint;
            GUI.Drawn.Clear();
            Send("OnGUI");
            Click = null;
            foreach (Object obj in destroyed)
            {
                if (obj is Component component)
                {
                    component.gameObject.components.Remove(component);
                }
                else
                {
                    Scene.Remove((GameObject)obj);
                }
            }
            destroyed.Clear();
        }

        // The physics' part: both objects are told that they collided.
        public static void Collide(GameObject a, GameObject b)
        {
            Tell(a, b);
            Tell(b, a);
        }

        static void Tell(GameObject self, GameObject other)
        {
            foreach (MonoBehaviour script in self.components.OfType<MonoBehaviour>().ToList())
            {
                script.Send("OnCollisionEnter", new Collision { gameObject = other });
            }
        }

        static List<T> Live<T>()
        {
            return Scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => s.gameObject.activeSelf))
            {
                script.Send(message);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum SystemLanguage { English, Korean }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static SystemLanguage systemLanguage;
        public static int loadedLevel;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    // Touches are in screen coordinates, counted from the bottom left.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Host.Vibrations++;
            Console.WriteLine("vibrate");
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Host.Sounds.Add(clip.name);
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Font : Object
    {
    }

    // Reads the Resources folder beside the program; images and sounds are not decoded.
    public static class Resources
    {
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string folder = Path.Combine(Folder, Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            return files.Select(Asset).FirstOrDefault();
        }

        public static Object[] LoadAll(string path)
        {
            return Directory.GetFiles(Path.Combine(Folder, path), "*", SearchOption.AllDirectories).Select(Asset).ToArray();
        }

        static Object Asset(string file)
        {
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".txt": asset = new TextAsset { text = File.ReadAllText(file) }; break;
                case ".png": asset = new Texture2D(1, 1); break;
                case ".ttf": asset = new Font(); break;
                default: asset = new AudioClip(); break;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }
}
