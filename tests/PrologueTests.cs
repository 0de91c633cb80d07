/*
 * Drives the prologue controller through Host and compares the visible text with expected strings.
 * Play splits a session on '|'; each plain line is entered and played until no coroutine waits,
 * while "line@seconds" presses Enter and then plays just that much game time through PlayUntil.
 * Input.down is static and shared by every Engine, which is why parallel runs are switched off
 * below.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// The key down in a frame is engine-wide, as in Unity, so the tests play one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PrologueTests
{
    // Plays the lines, each with Enter, as the start does, and gives the screen as one string. A
    // line written "line@seconds" is followed by that many seconds of play instead of play until idle.
    static string Play(string session)
    {
        var host = new Host(0.05f);
        foreach (var line in session.Split('|'))
        {
            // "deeper@2" gives ["deeper", "2"] and "@3" gives ["", "3"], an empty line with Enter
            // followed by three seconds. A leading '|' makes the first line empty, and that first
            // Enter starts the opening.
            var parts = line.Split('@');
            if (parts.Length == 1)
            {
                host.Enter(line);
                continue;
            }
            host.controller.inputField.text = parts[0];
            host.engine.Frame(KeyCode.Return);
            // The target is taken after the Enter frame. The invariant culture makes "0.9" parse
            // the same under any locale.
            PlayUntil(host, host.engine.Time + double.Parse(parts[1], CultureInfo.InvariantCulture));
        }
        return string.Join(" ", host.Screen());
    }

    /// <summary>
    /// Stops at the first frame whose time reaches the target. Because Step is 1/1024, targets such
    /// as 3.75 land exactly on a frame (frame 3840).
    /// </summary>
    static void PlayUntil(Host host, double time)
    {
        while (host.engine.Time < time) host.engine.Frame();
    }

    [Fact]
    public void OpeningHidesEveryText()
    {
        // The Host constructor has already played the Start frame.
        Assert.Empty(new Host(0.05f).Screen());
    }

    [Fact]
    public void EnterScrollsTheOpeningLineThenTheOptions375SecondsLater()
    {
        var host = new Host(0);
        host.engine.Frame(KeyCode.Return);
        var entered = host.engine.Time;
        // Samples one Step on either side of 3.75 s, so the options must appear within that
        // two-frame window.
        PlayUntil(host, entered + 3.75 - Engine.Step);
        Assert.Equal(new[] { "line1" }, host.Screen());
        PlayUntil(host, entered + 3.75 + Engine.Step);
        Assert.Equal(new[] { "line1", "c", "c", "c" }, host.Screen());
    }

    /// <summary>
    /// "DEEPER" and "Leave" show that keywords match in any case. The timed row checks that extra
    /// empty Enters during playback change nothing.
    /// </summary>
    [Theory]
    [InlineData("|DEEPER", "line1 choice1Text")]
    [InlineData("|Leave", "line1 choice2Text")]
    [InlineData("|hold", "line1 choice3Text")]
    [InlineData("@3|@2|deeper", "line1 choice1Text")]
    public void FirstChoiceHidesTheOptionsAndScrollsItsReply(string session, string screen)
    {
        Assert.Equal(screen, Play(session));
    }

    [Fact]
    public void AnotherWordSpacesOrNoEnterAreIgnored()
    {
        var host = new Host(0.05f);
        host.Enter("");
        host.Enter("forward");
        host.Enter(" deeper ");
        // The text is set, but the frame has no key down, so nothing is submitted.
        host.controller.inputField.text = "deeper";
        host.engine.Frame();
        host.engine.FramesUntilIdle();
        Assert.Equal(new[] { "line1", "choice1", "choice2", "choice3" }, host.Screen());
    }

    [Fact]
    public void AKeywordBeforeItsStageIsIgnored()
    {
        var host = new Host(0.05f);
        // "deeper" is submitted in the very next frame, before the options exist. The final empty
        // Enter shows it was dropped rather than kept for later.
        host.engine.Frame(KeyCode.Return);
        host.controller.inputField.text = "deeper";
        host.engine.Frame(KeyCode.Return);
        host.engine.FramesUntilIdle();
        host.Enter("");
        Assert.Equal(new[] { "line1", "choice1", "choice2", "choice3" }, host.Screen());
    }

    /// <summary>
    /// "||" puts an empty Enter between stages. "shot@1|wait" checks that a keyword after an ending
    /// changes nothing.
    /// </summary>
    [Theory]
    [InlineData("|deeper|", "line1 choice1Text line1p1 choice1p1 choice1p2")]
    [InlineData("|deeper||shot", "line1 choice1Text line1p1 choice1p1Text line1p1p1 terminated1")]
    [InlineData("|deeper||wait", "line1 choice1Text line1p1 choice1p2Text line1p2p1 line1p2p2 terminated2")]
    [InlineData("|deeper|@2|@1|shot", "line1 choice1Text line1p1 choice1p1Text line1p1p1 terminated1")]
    [InlineData("|deeper||shot@1|wait", "line1 choice1Text line1p1 choice1p1Text line1p1p1 terminated1")]
    public void BranchOne(string session, string screen)
    {
        Assert.Equal(screen, Play(session));
    }

    [Theory]
    [InlineData("|leave|", "line1 choice2Text line2p1 choice2p1 choice2p2")]
    [InlineData("|leave||eliminate", "line1 choice2Text line2p1 choice2p1Text line2p1p1 line2p1p2 line2p1p3 terminated3")]
    [InlineData("|leave||back", "line1 choice2Text line2p1 choice2p2Text line2p2 ALTline3p1 ALTchoice3p1")]
    [InlineData("|leave||back|shot", "ALTline3p1p2 terminated4")]
    [InlineData("|leave|@4|@1|eliminate", "line1 choice2Text line2p1 choice2p1Text line2p1p1 line2p1p2 line2p1p3 terminated3")]
    [InlineData("|leave||eliminate|shot", "line1 choice2Text line2p1 choice2p1Text line2p1p1 line2p1p2 line2p1p3 terminated3")]
    [InlineData("|leave||eliminate@1|back", "line1 choice2Text line2p1 choice2p1Text line2p1p1 line2p1p2 line2p1p3 terminated3")]
    public void BranchTwo(string session, string screen)
    {
        Assert.Equal(screen, Play(session));
    }

    [Theory]
    [InlineData("|hold|", "line1 choice3Text line3p1 choice3p1 choice3p2")]
    [InlineData("|hold||shot", "line1 choice3Text line3p1 choice3p1Text line3p1p1 line3p1p2 terminated5")]
    [InlineData("|hold||deeper", "line1 choice3Text line3p1 choice3p2Text ALTline1p1 ALTchoice1p1 ALTchoice1p2")]
    [InlineData("|hold||deeper|shot", "ALTline1p1p1 terminated6p1")]
    [InlineData("|hold||deeper|wait", "ALTline1p2p1 ALTline1p2p2 terminated6p2")]
    [InlineData("|hold|@4|@1|shot", "line1 choice3Text line3p1 choice3p1Text line3p1p1 line3p1p2 terminated5")]
    [InlineData("|hold||shot|wait", "line1 choice3Text line3p1 choice3p1Text line3p1p1 line3p1p2 terminated5")]
    [InlineData("|hold||shot@1|deeper", "line1 choice3Text line3p1 choice3p1Text line3p1p1 line3p1p2 terminated5")]
    [InlineData("|hold||deeper|shot@0.9", "line1 choice3Text line3p1 choice3p2Text ALTline1p1 ALTchoice1p1Text")]
    [InlineData("|hold||deeper|shot@1|wait", "ALTline1p1p1 terminated6p1")]
    public void BranchThree(string session, string screen)
    {
        Assert.Equal(screen, Play(session));
    }

    [Fact]
    public void TextsAreRevealedOneCharacterPerTextSpeed()
    {
        var host = new Host(0.25f);
        host.engine.Frame(KeyCode.Return);
        var entered = host.engine.Time;
        // At 0.25 s per character, the second character shows exactly 0.5 s after Enter and not
        // one Step earlier.
        PlayUntil(host, entered + 0.5 - Engine.Step);
        Assert.Equal(new[] { "l" }, host.Screen());
        PlayUntil(host, entered + 0.5);
        Assert.Equal(new[] { "li" }, host.Screen());
    }
}
