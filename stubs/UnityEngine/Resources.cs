// Stand-in for Unity's assets (Resources, AssetBundle, TextAsset, AudioClip, AudioSource, Font, Camera):
// not Unity, only what the project calls. A prefab is text: one object a line, two spaces a level deeper;
// the words are its name, its component type names, "inactive", and field=value for the component just
// named (a Font field takes a font name).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Loads path, any extension, from the folder Resources beside the assembly; null when absent.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*") : new string[0];
            if (files.Length == 0)
            {
                return null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                return (T)(Object)new TextAsset { text = File.ReadAllText(files[0]) };
            }
            if (typeof(T) == typeof(AudioClip))
            {
                return (T)(Object)new AudioClip { name = Path.GetFileNameWithoutExtension(files[0]) };
            }
            return (T)(Object)Prefab(File.ReadAllLines(files[0]));
        }

        /// <summary>
        /// Nothing is held past a load, so there is nothing to unload.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static GameObject Prefab(string[] lines)
        {
            List<GameObject> levels = new List<GameObject>();
            foreach (string line in lines)
            {
                string[] words = line.Trim().Split(' ');
                if (words[0].Length == 0)
                {
                    continue;
                }
                int depth = (line.Length - line.TrimStart().Length) / 2;
                GameObject go = new GameObject(words[0]) { template = true };
                if (depth > 0)
                {
                    go.transform.parent = levels[depth - 1].transform;
                }
                levels.RemoveRange(depth, levels.Count - depth);
                levels.Add(go);
                Component last = null;
                for (int i = 1; i < words.Length; i++)
                {
                    string[] pair = words[i].Split('=');
                    if (words[i] == "inactive")
                    {
                        go.SetActive(false);
                    }
                    else if (pair.Length == 2)
                    {
                        FieldInfo field = last.GetType().GetField(pair[0]);
                        field.SetValue(last, field.FieldType == typeof(Font) ? new Font(pair[1]) : Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        last = go.AddComponent(Array.Find(typeof(Component).Assembly.GetTypes(), t => t.Name == words[i]));
                    }
                }
            }
            return levels[0];
        }
    }

    /// <summary>
    /// A bundle file holds one prefab in the text form.
    /// </summary>
    public class AssetBundle : Object
    {
        private string[] m_lines;

        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle { m_lines = File.ReadAllLines(path) };
        }

        /// <summary>
        /// The bundle's prefab; null once the bundle is unloaded.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            return m_lines == null ? null : (T)(Object)Resources.Prefab(m_lines);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_lines = null;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays nothing aloud: Play is logged through Debug.Log.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("AudioSource plays " + clip.name + (loop ? " (loop)" : ""));
        }
    }

    /// <summary>
    /// A named blank.
    /// </summary>
    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }
}
