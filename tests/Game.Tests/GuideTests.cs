/*
 * Opens guides as a caller would: it boots the world, loads the prefab for a GuideID, hands it to
 * gdk_scene_manager.addGuide and steps one frame, then drives it with pointer events and timed
 * runs. Alert reads the newest GuideAlert in the guide's Box as its picture name plus "+btn" when
 * its button is shown, and Trace presses the first letter, enters the rest and releases on the
 * last. The tests cover the select guide's letter tracing and its OPEN_TRUE_ANSWER events, the
 * guides whose View and arrows appear after a delay, and which buttons close a guide or run its
 * callback. Listeners on the shared gdk_game_manager are removed in finally, so a failed assertion
 * leaves none behind.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>
/// The guides, opened as a caller opens them: the GuideID view on the guide layer, then the frames run.
/// </summary>
public class GuideTests
{
    static GameObject Open(string id)
    {
        World.Boot();
        // Each Open boots again, so a second Open within one test starts from a fresh world.
        GameObject guide = gdk_load.loadPrefab(id);
        gdk_scene_manager.addGuide(guide);
        // One frame lets the guide set itself up, so its first alert exists before the caller
        // reads it.
        Engine.Step();
        return guide;
    }

    static GameObject Child(GameObject guide, string path) { return guide.transform.Find(path).gameObject; }

    // The guide's alert now on show: its picture name and whether its button is offered.
    static string Alert(GameObject guide)
    {
        // The last child of Box is the most recently added alert.
        GuideAlert alert = guide.transform.Find("Box").GetChild(guide.transform.Find("Box").childCount - 1).GetComponent<GuideAlert>();
        return alert.infoImg.overrideSprite.name + (alert.btn.gameObject.activeSelf ? "+btn" : "");
    }

    static void Trace(GameObject guide, params string[] letters)
    {
        // The trace starts with a press on the first letter, enters each later letter in turn and
        // ends with the release on the last one.
        Engine.PointerDown(Child(guide, "View/ListBox/" + letters[0]));
        for (int i = 1; i < letters.Length; i++) Engine.PointerEnter(Child(guide, "View/ListBox/" + letters[i]));
        Engine.PointerUp(Child(guide, "View/ListBox/" + letters[letters.Length - 1]));
        Engine.Step();
    }

    [Fact]
    public void SelectGuideTracesCatThenActSendingEachAnswerAndCloses()
    {
        GameObject guide = Open(GuideID.SELECT);
        List<string> answers = new List<string>();
        // Joins the traced keys and appends the flag, so a trace of C, A, T that is heard with
        // false is stored as "CATFalse".
        Callback<List<string>, bool> heard = (keys, other) => answers.Add(string.Join("", keys) + other);
        gdk_game_manager.AddEventListener(EventID.OPEN_TRUE_ANSWER, heard);
        try
        {
            Assert.Equal("1", Alert(guide));
            // Two line backgrounds are already shown before any trace.
            Assert.Equal(2, guide.transform.Find("View/LineBgBox").childCount);
            Engine.Run(1);
            // After one second the hand's x position is expected near 0, within plus or minus 10.
            Assert.InRange(Child(guide, "View/ListBox/PathHand").transform.localPosition.x, -10, 10);

            Trace(guide, "LetterC", "LetterA", "LetterT");
            // A correct first trace sends one answer and moves the guide to its second alert.
            Assert.Equal(new[] { "CATFalse" }, answers);
            Assert.Equal("2", Alert(guide));

            Trace(guide, "LetterA", "LetterC", "LetterT");
            Engine.Run(0.2f);
            Assert.Equal(new[] { "CATFalse", "ACTFalse" }, answers);
            // Unity's == reports a destroyed object as null, so this checks that the guide
            // destroyed itself after the second word.
            Assert.True(guide == null);
        }
        finally
        {
            gdk_game_manager.RemoveEventListener(EventID.OPEN_TRUE_ANSWER, heard);
        }
    }

    [Fact]
    public void SelectGuideAdvancesOnlyOnAFullTraceInTheStepsOrder()
    {
        GameObject guide = Open(GuideID.SELECT);
        GameObject c = Child(guide, "View/ListBox/LetterC"), a = Child(guide, "View/ListBox/LetterA");

        // A press away from the first letter starts nothing.
        Engine.PointerDown(a);
        // A press on A, which is not the first letter, shows no live line.
        Engine.Step();
        Assert.False(Child(guide, "View/ListBox/MoveLine").activeSelf);

        // Held on C, the live line runs from C to the pointer, here over A (the pointer is lifted by half the box plus 80),
        // also on a canvas scaled to half.
        GameObject.Find("Canvas").transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Engine.PointerDown(c);
        Engine.MouseMove(a.transform.position + new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Engine.Step();
        RectTransform line = Child(guide, "View/ListBox/MoveLine").GetComponent<RectTransform>();
        Assert.True(line.gameObject.activeSelf);
        Assert.Equal(240, line.sizeDelta.x);
        Assert.Equal(new Vector3(-90, 20, 0), line.localPosition);

        // Skipping A, then letting go early: no line drawn, no step taken, the live line gone.
        Engine.PointerEnter(Child(guide, "View/ListBox/LetterT"));
        Engine.PointerUp(Child(guide, "View/ListBox/LetterT"));
        Engine.Step();
        // No finished line is kept in LineBox after the early release.
        Assert.Equal(0, guide.transform.Find("View/LineBox").childCount);
        Assert.False(line.gameObject.activeSelf);
        Assert.Equal("1", Alert(guide));

        // The second step does not take the first step's order.
        Trace(guide, "LetterC", "LetterA", "LetterT");
        // The first trace completes step one; the same order on the second step is refused, so the
        // guide stays open on alert 2.
        Trace(guide, "LetterC", "LetterA", "LetterT");
        Engine.Run(0.2f);
        Assert.True(guide != null);
        Assert.Equal("2", Alert(guide));
    }

    [Fact]
    public void ShuffleGuideShowsItsArrowsAfterASecondShufflesAndClosesByEitherButton()
    {
        GameObject guide = Open(GuideID.SHUFFLE);
        int shuffles = 0;
        // Counts the shuffle events that ChangeBtn raises.
        Callback heard = () => shuffles++;
        gdk_game_manager.AddEventListener(EventID.RANDOM_HIDE_SELECT_LIST, heard);
        try
        {
            Assert.Equal("3+btn", Alert(guide));
            Assert.False(Child(guide, "View").activeSelf);
            // The View stays hidden at first; by 1.5 seconds it is shown and both arrows lie
            // within their swing ranges.
            Engine.Run(1.5f);
            Assert.True(Child(guide, "View").activeSelf);
            Assert.InRange(Child(guide, "View/Arrow1").transform.localPosition.x, -160.5f, -150);
            Assert.InRange(Child(guide, "View/Arrow2").transform.localPosition.x, 150, 160.5f);

            Engine.Click(Child(guide, "View/ChangeBtn"));
            // One press on ChangeBtn raises the shuffle event once.
            Assert.Equal(1, shuffles);
            Engine.Click(Child(guide, "Box/GuideAlert(Clone)/OkBtn"));
            Engine.Run(0.2f);
            Assert.True(guide == null);

            guide = Open(GuideID.SHUFFLE);
            // The reopened guide shows its buttons by 1.1 seconds, and TipOneBtn closes it as
            // well.
            Engine.Run(1.1f);
            Engine.Click(Child(guide, "View/TipOneBtn"));
            Engine.Run(0.2f);
            Assert.True(guide == null);
        }
        finally
        {
            gdk_game_manager.RemoveEventListener(EventID.RANDOM_HIDE_SELECT_LIST, heard);
        }
    }

    [Fact]
    public void TheBareAlertGivenASecondCallbackRunsOnlyThatOneOnItsButton()
    {
        GameObject alert = Open(GuideID.ALERT);
        List<string> calls = new List<string>();
        alert.GetComponent<GuideAlert>().OnData(9, () => calls.Add("first"));
        // The second OnData replaces the first callback, so the button runs only the later one.
        alert.GetComponent<GuideAlert>().OnData(9, () => calls.Add("second"));
        Engine.Click(Child(alert, "OkBtn"));
        Assert.Equal(new[] { "second" }, calls);
    }

    [Fact]
    public void CoinBonusGuideClosesByItsAlertButton()
    {
        GameObject guide = Open(GuideID.COIN_BONUS);
        Assert.Equal("4+btn", Alert(guide));
        Engine.Click(Child(guide, "Box/GuideAlert(Clone)/OkBtn"));
        Engine.Run(0.2f);
        Assert.True(guide == null);
    }

    [Fact]
    public void AddBonusGuideSwingsItsArrowAfterASecondAndItsAlertButtonClosesItAndCallsBack()
    {
        GameObject guide = Open(GuideID.ADD_BONUS);
        int calls = 0;
        // The callback is set on BaseGuideLayer and must run exactly once when the alert button
        // closes the guide.
        guide.GetComponent<BaseGuideLayer>().callback = () => calls++;
        Assert.Equal("5+btn", Alert(guide));
        Assert.False(Child(guide, "View").activeSelf);
        Engine.Run(1.5f);
        Assert.InRange(Child(guide, "View/Arrow").transform.localPosition.x, -250.5f, -240);

        Engine.Click(Child(guide, "Box/GuideAlert(Clone)/OkBtn"));
        Engine.Run(0.2f);
        Assert.Equal(1, calls);
        Assert.True(guide == null);
    }

    [Fact]
    public void SkillTwoGuidePointsAtItsButtonWhichClearsTheViewAndShowsTheSecondAlertLower()
    {
        GameObject guide = Open(GuideID.SKILL_TWO);
        Assert.Equal("6", Alert(guide));
        Assert.False(Child(guide, "View").activeSelf);
        Engine.Run(1.5f);
        Assert.InRange(Child(guide, "View/Arrow").transform.localPosition.x, -230.5f, -220);

        Engine.Click(Child(guide, "View/TipTwoBtn"));
        Engine.Step();
        // TipTwoBtn empties the View and leaves a single alert, the second one, placed 300 units
        // lower.
        Assert.Equal(0, guide.transform.Find("View").childCount);
        Assert.Equal(1, guide.transform.Find("Box").childCount);
        Assert.Equal("7", Alert(guide));
        Assert.Equal(new Vector3(0, -300, 0), guide.transform.Find("Box").GetChild(0).localPosition);
    }

    [Fact]
    public void SkillThreeGuidePointsAtItsButtonWhichShowsTheListBackdropAndTheLastAlert()
    {
        GameObject guide = Open(GuideID.SKILL_THREE);
        Assert.Equal("8", Alert(guide));
        Assert.False(Child(guide, "ListBoxBg").activeSelf);
        Engine.Run(1.5f);
        Assert.InRange(Child(guide, "View/Arrow").transform.localPosition.x, 220, 230.5f);

        Engine.Click(Child(guide, "View/TipThreeBtn"));
        Engine.Step();
        // TipThreeBtn shows the list backdrop, empties the View and leaves only the last alert.
        Assert.True(Child(guide, "ListBoxBg").activeSelf);
        Assert.Equal(0, guide.transform.Find("View").childCount);
        Assert.Equal(1, guide.transform.Find("Box").childCount);
        Assert.Equal("9", Alert(guide));
    }
}
