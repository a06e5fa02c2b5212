/*
 * Smoke tests on a fresh scene from App.Start. The scene must log no script error. A bad path,
 * command or method must each print one line while later commands still run.
 */
using UnityEngine;
using Xunit;

public class ExampleTests
{
    [Fact]
    public void SceneRunsWithNoScriptError()
    {
        App.Start();
        Engine.Frames(20);
        Assert.Empty(Engine.Errors);
        Assert.StartsWith("StartPanel", App.Run("show StartPanel"));
    }

    [Fact]
    public void UnknownPathsAndCommandsSaySoAndTheLoopGoesOn()
    {
        App.Start();
        Assert.Equal("no object at Nowhere/3\n", App.Run("click Nowhere/3"));
        Assert.Equal("unknown command: jump\n", App.Run("jump"));
        Assert.Equal("no method fly on Manager\n", App.Run("call Manager fly"));
        Assert.Contains("Hint \"Scanning...\"", App.Run("call StartPanel/QrGuide skip", "show ScanPanel"));
    }
}
