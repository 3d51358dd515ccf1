// The host's part: what Unity does when it loads the start scene, then one second of frames, then the
// screen as text. The argument is the package id of the edition to run as.
using System;
using UnityEngine;
using LuaFramework;

Application.identifier = args.Length > 0 ? args[0] : "";
new GameObject("GameStart").AddComponent<GameStart>();
for (int i = 0; i < 10; i++)
{
    Engine.Step(0.1f);
}
Console.Write(Engine.Describe(AppConst.UIRoot));
