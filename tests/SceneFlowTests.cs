/*
 * Walks the scene order Title (0), instructions (1) and Game (2), along with the LevelManager
 * buttons and the debug keys, checking the active build index after each input line.
 */
using UnityEngine;
using Xunit;
using static Host;

public class SceneFlowTests
{
    [Fact]
    public void AnyKeyShattersTheTitleAndMovesOnToTheInstructionsThenTheGame()
    {
        Load("Title");
        Assert.Contains("Title: plays TitleBreak", Run("Jump"));
        Assert.Equal(6, Find("Title").transform.childCount);
        // After the break, 149 more lines still leave the Title scene active; the next line moves
        // on to build index 1.
        Run("149");
        Assert.Equal(0, ActiveScene);
        Run("");
        Assert.Equal(1, ActiveScene);
        Run("Submit");
        Assert.Equal(2, ActiveScene);
    }

    [Fact]
    public void LevelManagerButtonsLoadTheGameAndTheInstructions()
    {
        Load("Title");
        Run("send LevelManager PlayGame");
        Assert.Equal(2, ActiveScene);
        Load("Title");
        Run("send LevelManager Instructions");
        Assert.Equal(1, ActiveScene);
    }

    [Fact]
    public void DebugKeysLoadTheTestScenesToggleWireframesAndQuit()
    {
        Load("Game");
        Run("Alpha1");
        Assert.Equal(3, ActiveScene);
        Run("Alpha2");
        Assert.Equal(4, ActiveScene);
        bool wireframes = DebugGM.DrawExplodeWireframes;
        Run("Alpha0");
        Assert.NotEqual(wireframes, DebugGM.DrawExplodeWireframes);
        Assert.Contains("Application.Quit", Run("Escape"));
        // Escape prints Application.Quit and sets quitRequested.
        Assert.True(Application.quitRequested);
    }
}
