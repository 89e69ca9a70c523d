using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A clean world for each test: the engine stand-in emptied, every XcSingleton dropped, a fresh save
/// folder, and the main scene or a run started as the start does it.
/// </summary>
public static class TestWorld
{
    static string s_dataPath = null;

    public static void Reset()
    {
        UnityHost.Reset();
        foreach (Type type in typeof(GameLogicMgr).Assembly.GetTypes())
        {
            for (Type t = type.BaseType; null != t; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(XcSingleton<>))
                {
                    t.GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
        }
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        if (null == s_dataPath)
        {
            // The sheets are baked once into a copy of Assets, so that runs beside each other don't share files.
            string assets = Application.dataPath;
            s_dataPath = Path.Combine(Path.GetTempPath(), "gameassets_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(s_dataPath, "Table"));
            foreach (string sheet in Directory.GetFiles(Path.Combine(assets, "Table")))
            {
                File.Copy(sheet, Path.Combine(s_dataPath, "Table", Path.GetFileName(sheet)));
            }
            Application.dataPath = s_dataPath;
            TableMaker.BakeAll();
        }
        Application.dataPath = s_dataPath;
    }

    /// <summary>
    /// Loads the main scene the way the start does and runs a few frames.
    /// </summary>
    public static void StartMain()
    {
        Reset();
        Example.Program.Open();
        Frames(1);
    }

    /// <summary>
    /// From the main menu, clicks Start and runs frames until the run plays.
    /// </summary>
    public static void StartRun()
    {
        StartMain();
        Click("btnStart");
        for (int i = 0; i < 300; i++)
        {
            Frames(1);
            GameLogicMgr logic = XcSingleton<GameLogicMgr>.Instance;
            if (null != logic.getLogicMgr && logic.getLogicMgr.getCurState == eLOGIC_STATE.play && null != logic.getPlayer)
            {
                return;
            }
        }
        throw new Exception("the run did not reach play");
    }

    public static void Frames(int _count)
    {
        UnityHost.Frames(_count, 1f / 30f);
    }

    public static string Click(string _name)
    {
        return Example.Program.Click(_name);
    }

    public static string Show()
    {
        return Example.Program.Show();
    }
}
