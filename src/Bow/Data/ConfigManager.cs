/*
 * Holds one shared table from each PackageNameType edition to the package id string of that build.
 * The single instance is made on the first read of Instance and kept for the rest of the run. The
 * constructor is private, so Instance is the only way to reach the table. The table is a public
 * field, so any caller can change it.
 */
using System.Collections.Generic;

namespace Bow.Data
{
    public class ConfigManager
    {
        /// <summary>
        /// 各版本的包名
        /// </summary>
        public Dictionary<PackageNameType, string> PackageNameDic = new Dictionary<PackageNameType, string>
        {
            { PackageNameType.Ruler_IOS, "com.bow.ruler.ios" },
            { PackageNameType.Ruler_Android, "com.bow.ruler.android" },
            { PackageNameType.GAA_Android, "com.bow.gaa.android" },
            { PackageNameType.LOE_Android, "com.bow.loe.android" },
            { PackageNameType.LOE_IOS, "com.bow.loe.ios" },
            { PackageNameType.LOE_Android_Elited, "com.bow.loe.android.elited" },
            { PackageNameType.LOE_Iran_Android, "com.bow.loe.iran.android" },
            { PackageNameType.LOE_Arab_Android, "com.bow.loe.arab.android" },
        };

        private ConfigManager() { }

        private static ConfigManager _instance;
        public static ConfigManager Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new ConfigManager();
                }
                return _instance;
            }
        }
    }
}
