/*
 * Static helpers: the writable folder that downloaded files go into, a memory cleanup, and a
 * reflection walk over every level of a type's inheritance chain.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Bow
{
    public static class Util
    {
        /// <summary>
        /// 数据目录，热更新下载的文件在此
        /// </summary>
        public static string DataPath
        {
            // Ends with '/', so callers append file names directly, as ObjectPoolManager does with
            // bundle files and LuaManager does with "lua/Main.lua".
            get { return Application.persistentDataPath + "/"; }
        }

        public static void ClearMemory()
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        public static class ReflectionHelper
        {
            public delegate void MemberProcessor<T>(MemberInfo member, T attribute);

            /// <summary>
            /// Calls processor for each instance field, public or not, of the type and its bases that
            /// carries a T.
            /// </summary>
            public static void ProcessInstanceFieldWithCustomAttribute<T>(object obj, MemberProcessor<T> processor) where T : Attribute
            {
                // Private fields of a base class are visible only through the base's own Type,
                // which is why the loop climbs up to object. DeclaredOnly stops inherited public
                // and protected fields from being reported again at each level.
                for (Type type = obj.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // GetCustomAttribute<T> throws AmbiguousMatchException if a field carries
                        // more than one T.
                        T attribute = field.GetCustomAttribute<T>();
                        if (attribute != null)
                        {
                            // The fields of the most derived type come first, then those of each
                            // base in turn.
                            processor(field, attribute);
                        }
                    }
                }
            }
        }
    }
}
