/*
 * Checks the debug overlay, the save-data reset and the mesh counter through what each draws,
 * stores or logs. Logged captures console output so that log lines can be compared as text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DebugTests : EngineTest
{
    // What Debug.Log writes while the action runs.
    internal static string Logged(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter stdout = Console.Out;
        // Console output goes to the writer while the action runs, and the old writer is put back
        // even if the action throws. Carriage returns are stripped so expectations can use \n
        // alone.
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return output.ToString().Replace("\r", "");
    }

    [Fact]
    public void OverlayShowsTheLogTheFpsAndAButtonThatClearsPrefs()
    {
        Debuglog.Clear();
        new GameObject("Game").AddComponent<Game>();
        new GameObject().AddComponent<FPSCounter>();
        new GameObject().AddComponent<ResetSaveData>();
        new GameObject().AddComponent<OparationTester>();
        Debuglog.Add("first");
        Debuglog.Add(2);
        PlayerPrefs.SetInt("stage", 3);
        Engine.Step(70);
        Assert.Contains("FPS : 60", Engine.labels);
        Assert.Contains("fixedFPS : 60", Engine.labels);
        // The log label lists the newest entry first, each one ending in a newline.
        Assert.Equal("2\nfirst\n", Engine.labels[Engine.labels.Count - 1]);

        Engine.ClickButton("Reset Save Data");
        Engine.Step();
        Assert.False(PlayerPrefs.HasKey("stage"));
        Debuglog.Clear();
        Engine.Step();
        // After Clear, the label is empty on the next frame.
        Assert.Equal("", Engine.labels[Engine.labels.Count - 1]);
    }

    [Fact]
    public void SaveDataResetDeletesThePrefs()
    {
        PlayerPrefs.SetString("name", "x");
        SaveData.Reset();
        Assert.False(PlayerPrefs.HasKey("name"));
    }

    [Fact]
    public void MeshMeasureLogsTheMeshCounts()
    {
        GameObject g = new GameObject();
        g.AddComponent<MeshFilter>().mesh = MeshBuilder.Build(new Vector2(2, 2));
        Assert.Equal("4\n0\n6\n0\n", Logged(() => g.AddComponent<MeshMeasure>()));
    }
}
