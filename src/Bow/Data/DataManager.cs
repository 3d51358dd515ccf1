/*
 * Reads the Language text resource once, on the first use of Instance, into a key-to-text table.
 * Lookups and formatted strings are then served from that table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bow.Data
{
    /// <summary>
    /// The language table: "key=text" lines of the resource Language.
    /// </summary>
    public class DataManager
    {
        private Dictionary<string, string> m_language = new Dictionary<string, string>();

        private DataManager()
        {
            // Splits on '\n' only, so a '\r' left from Windows line ends is trimmed from the value
            // below, while the key keeps all text before the first '='.
            foreach (string line in Resources.Load<TextAsset>("Language").text.Split('\n'))
            {
                int split = line.IndexOf('=');
                // Lines with no '=', or with '=' first (an empty key), are skipped, and a repeated
                // key keeps its last value; "title=Hello=World" gives key "title" and text
                // "Hello=World".
                if (split > 0)
                {
                    m_language[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
                }
            }
        }

        public string GetLanguageByKey(string key)
        {
            // A key missing from the table throws KeyNotFoundException.
            return m_language[key];
        }

        public string GetLanguageByParams(string key, params object[] args)
        {
            // Placeholders {0}, {1} in the text take args in order; an index past the end of args
            // throws FormatException.
            return string.Format(GetLanguageByKey(key), args);
        }

        private static DataManager _instance;
        public static DataManager Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new DataManager();
                }
                return _instance;
            }
        }
    }
}
