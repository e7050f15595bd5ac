/*
 * Exercises online play through static entry points: finding a competitor, timed countdown and
 * survival matches, stored player records, and the top-player board. The match functions hand back
 * delegates through ref parameters (add score, exit or death, cheat), which the test then calls,
 * while Host.run advances game time so the timers fire. buildBoard assembles the board as an
 * inactive hierarchy and switches it on only at the end. Rows are then read back as children of
 * the arranger's content object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineModeTests : GameTest
{
    OnlineTopPlayerArranger arranger;

    /// <summary>
    /// Children 0 and 1 of the content are the "me" and "other" templates made in buildBoard, so
    /// displayed row i is child i + 2.
    /// </summary>
    OnlineTopPlayerItemController row(int i) => arranger.transform.GetChild(i + 2).GetComponent<OnlineTopPlayerItemController>();
    float y(int i) => row(i).rectTransform.anchoredPosition.y;
    /// <summary>
    /// Each call adds a new child, so number, playerName and score get three separate Text objects
    /// that share the name "Text".
    /// </summary>
    Text text(GameObject go) => child(go, "Text").AddComponent<Text>();

    /// <summary>
    /// A 600 x 100 row template parented to the content, so it sits ahead of any rows the arranger
    /// adds later.
    /// </summary>
    OnlineTopPlayerItemController template(string name)
    {
        var go = child(arranger.gameObject, name);
        rect(go, 0, 0, 600, 100);
        var item = go.AddComponent<OnlineTopPlayerItemController>();
        (item.number, item.playerName, item.score) = (text(go), text(go), text(go));
        return item;
    }

    void buildBoard()
    {
        var root = new GameObject("TopPlayer");
        // Components added to an inactive object do not wake, so the controllers start only at
        // activation, with panel, arranger and templates already assigned.
        root.SetActive(false);
        var panel = child(root, "Panel", false);
        var view = child(panel, "Scroll");
        rect(view, 0, 0, 600, 400);
        var content = child(view, "Content");
        view.AddComponent<ScrollRect>().content = rect(content, 0, 0, 600, 0);
        arranger = content.AddComponent<OnlineTopPlayerArranger>();
        (arranger.paddingTop, arranger.paddingBottom, arranger.space) = (20, 30, 100);
        arranger.player = template("me");
        arranger.anotherPlayer = template("other");
        root.AddComponent<Animator>();
        var board = root.AddComponent<OnlineTopPlayerController>();
        (board.panel, board.arranger) = (panel.transform, arranger);
        root.SetActive(true);
    }

    [Fact]
    public void aFindPairsInThreeSecondsUnlessCancelled()
    {
        // The 8000 coins give the all-in search a balance to bet from; the plain search bets 1000.
        GamePref.addCoin(8000);
        var bets = new List<int>();
        System.Action cancel = null;
        // The game writes a cancel action into the ref and the next call overwrites it, so the
        // cancel() below stops only this first search.
        FOnFindCompetitor.findCompetitor(new FOnFindCompetitor.FindCompetitorInformation(), p => bets.Add(p.betCoin), null, ref cancel);
        cancel();
        FOnFindCompetitor.findCompetitor(new FOnFindCompetitor.FindCompetitorInformation(), p => bets.Add(p.betCoin), null, ref cancel);
        FOnFindCompetitor.findCompetitor(new FOnFindCompetitor.FindCompetitorInformation { betType = FOnFindCompetitor.FindCompetitorInformation.BetType.All_in }, p => bets.Add(p.betCoin), null, ref cancel);
        // Neither remaining search has answered at 2.9 s; by 3.1 s both have, in call order, and
        // the cancelled one never reports.
        Host.run(2.9f);
        Assert.Empty(bets);
        Host.run(0.2f);
        Assert.Equal(new[] { 1000, 6572 }, bets);
    }

    [Fact]
    public void aCountdownSumsScoresUntilItsExit()
    {
        var got = new List<float>();
        FOnCountdown.CountdownFinishInformation end = null;
        System.Action<FOnCountdown.PlayerAddScoreInformation> add = null;
        System.Action exit = null, cheat = null;
        // got collects the prepare time from the start callback, then each score passed to the
        // competitor callback.
        FOnCountdown.StartGame(s => got.Add(s.prepareTime), ref add, c => got.Add(c.score), ref exit, f => end = f, ref cheat, null);
        Host.run(12);
        add(new FOnCountdown.PlayerAddScoreInformation { addtionalScore = 3, isHeadShot = true });
        add(new FOnCountdown.PlayerAddScoreInformation { addtionalScore = 2 });
        // The totals are fixed at exit: the player has 3 + 2 = 5 with one headshot, and the
        // competitor has 3.
        exit();
        Assert.Equal((5, 1, 3), (end.playerTotalScore, end.headshots, end.competitorTotalScore));
        // Five more seconds add nothing to got after exit, so it holds the prepare time 1 followed
        // by the competitor's reported 1, 2 and 3.
        Host.run(5);
        Assert.Equal(new[] { 1f, 1, 2, 3 }, got);
    }

    [Fact]
    public void aSurvivalEndsOnDeathOrAtSixtySeconds()
    {
        var ends = new List<FOnSurvival.SurvivalFinishInformation>();
        float prepare = 0;
        System.Action<FOnSurvival.PlayerAddScoreInformation> add = null;
        System.Action dead = null, cheat = null;
        // All three starts share the same refs and the same ends list, so the refs hold whatever
        // the last call left in them.
        void start() => FOnSurvival.StartGame(s => prepare = s.prepareTime, ref add, c => { }, ref dead, ends.Add, ref cheat, null);
        start();
        cheat();
        start();
        start();
        Assert.Equal(1, prepare);
        Host.run(6);
        add(new FOnSurvival.PlayerAddScoreInformation { addtionalScore = 5, isHeadShot = true });
        add(new FOnSurvival.PlayerAddScoreInformation { addtionalScore = 4 });
        // Death ends a game as a loss with the player's score 9 (5 + 4).
        dead();
        Assert.Equal((false, 9, 1, 2), (ends[0].win, ends[0].playerScore, ends[0].playerComboKills, ends[0].competitorScore));
        // At 6 + 53.9 = 59.9 s only the death has produced an end; by 69.9 s exactly one more has
        // arrived, and it is a win.
        Host.run(53.9f);
        Assert.Single(ends);
        Host.run(10);
        Assert.Equal((2, true), (ends.Count, ends[1].win));
    }

    [Fact]
    public void recordsComeFromTheServerAndTheSave()
    {
        FOnPlayerRecord.Records server = null;
        // With nothing saved, the request returns null and the record arrives through the callback
        // (win 100); after saveRecord, the request returns the saved record directly.
        Assert.Null(FOnPlayerRecord.requestPlayerRecord(r => server = r));
        Assert.Equal(100, server.win);
        FOnPlayerRecord.saveRecord(new FOnPlayerRecord.Records { win = 3, kills = 7 });
        Assert.Equal(3, FOnPlayerRecord.requestPlayerRecord(r => { }).win);
        Assert.Equal(7, FOnPlayerRecord.getPlayerRecord().kills);
    }

    [Fact]
    public void theLeaderboardShowsPlayersAndAnimatesANewRank()
    {
        buildBoard();
        Host.run(0.1f);
        // Row 0 holds the top entry; the player's own row, built from "me", is at index 2 with #3,
        // and the row before it is built from "other".
        Assert.Equal(("#1", "ABC", "1201"), (row(0).number.text, row(0).playerName.text, row(0).score.text));
        Assert.Equal(("other(Clone)", "me(Clone)", "#3"), (row(1).gameObject.name, row(2).gameObject.name, row(2).number.text));
        // Row 2 at -270 and row 7 at -770 put rows 100 apart from -70, so 1550 is 20 top padding,
        // 1500 of rows and 30 bottom padding. The scroll range is 1550 minus the 400-high view,
        // 1150, and an offset of 70 = 270 - 200 centres row 2 in the view.
        Assert.Equal(1550, arranger.rectTransform.sizeDelta.y);
        Assert.Equal(1 - 70 / 1150f, arranger.GetComponentInParent<ScrollRect>().verticalNormalizedPosition, 4);
        Assert.True(arranger.GetComponentInParent<Animator>().GetBool("show"));
        var saved = FOnTopPlayer.getPlayerList();
        saved.playersInformation[2].rank = 9;
        FOnTopPlayer.setPlayerList(saved);
        // Host.reset starts a new scene while the list just saved stays stored, so the rebuilt
        // board reads rank 9.
        Host.reset();
        buildBoard();
        Host.frame();
        // At first the player's row shows #9 in row 7's slot (-70 - 700); after 4 s it shows #3 in
        // row 2's slot, and index 7 holds a row at -770.
        Assert.Equal(("#9", -770f), (row(2).number.text, y(2)));
        Host.run(4);
        Assert.Equal(("#3", -270f, -770f), (row(2).number.text, y(2), y(7)));
    }
}
