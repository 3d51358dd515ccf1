// Stand-in for Unity's platform classes (Application, Debug, SystemInfo) and the Android bridge: not
// Unity, only what the project calls. The settable values are set by the host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string identifier = "";
        public static string persistentDataPath = Path.GetTempPath().TrimEnd('/');
        public static Action quitting;
        public static Action<string> logMessageReceived;

        public static void Quit()
        {
            if (quitting != null)
            {
                quitting();
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints the message and raises Application.logMessageReceived.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
            if (Application.logMessageReceived != null)
            {
                Application.logMessageReceived(message.ToString());
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel = Environment.MachineName;
    }

    /// <summary>
    /// A device stand-in: no Java here; a call on an object is logged through Debug.Log.
    /// </summary>
    public class AndroidJavaObject
    {
        protected readonly string m_name;

        public AndroidJavaObject(string name)
        {
            m_name = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + m_name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(m_name + "." + fieldName);
        }
    }
}
