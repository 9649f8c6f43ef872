/*
 * Checks two rule components on their own, without the play scene: how the score board banks
 * overtake combos and keeps the first 100k time, and how the upgrade table answers for a car name
 * it does not know.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfflineRulesTests : GameTest
{
    [Fact]
    public void ComboIsBankedAboveSpeed10AndFirst100kTimeIsKept()
    {
        var go = new GameObject("ScoreBoard");
        Text text = go.AddComponent<Text>();
        var board = go.AddComponent<MainScoreBoard_MyScript>();
        EngineHost.Step();
        board.AddNormalScore(100, true, 1);
        board.resetOvertakeCombo(11);
        Assert.Equal("4", text.text);
        board.AddNormalScore(100, true, 1);
        board.resetOvertakeCombo(10);
        Assert.Equal("6", text.text);
        // A single huge score passes 100k and records a time of 20. A second one after another
        // step must not overwrite that first time.
        board.AddNormalScore(5000000, false, 1);
        Assert.Equal(20, PlayerPrefs.GetInt("Fastest_100k_Time_CurrentGame", -1));
        EngineHost.Step();
        board.AddNormalScore(5000000, false, 1);
        Assert.Equal(20, PlayerPrefs.GetInt("Fastest_100k_Time_CurrentGame", -1));
        Assert.Equal(200006, board.getScore());
    }

    [Fact]
    public void UnknownCarTakesFirstRow()
    {
        var table = new GameObject("SetterAndGetter").AddComponent<CarUpgradeLevel_SetandGet>();
        // An unknown name gets the same speed and overtake values as Dodge_Ram_SRT10, the row it
        // falls back to.
        Assert.Equal(table.getSpeed("Dodge_Ram_SRT10"), table.getSpeed("NoSuchCar"));
        Assert.Equal(table.getMaxOvertakeScore("Dodge_Ram_SRT10"), table.getMaxOvertakeScore("NoSuchCar"));
    }
}
