using NLua;

namespace LuaFramework
{
    /// <summary>
    /// One Lua state; the game's scripts come with the hot update into Util.DataPath + "lua/".
    /// </summary>
    public class LuaManager
    {
        private Lua m_lua = new Lua();

        /// <summary>
        /// Runs Main.lua and calls its global function Main.
        /// </summary>
        public void StartMain()
        {
            m_lua.DoFile(Bow.Util.DataPath + "lua/Main.lua");
            m_lua.GetFunction("Main").Call();
        }
    }
}
