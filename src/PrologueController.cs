/*
 * Runs a branching text prologue: every line starts hidden and is revealed one character at a
 * time, and the player moves on by pressing Return or by typing a keyword into the input field and
 * pressing Return. Update polls every frame and starts the coroutine for each stage its flags
 * allow. Each stage coroutine tests its input on its first pass, inside that same frame, and ends
 * at once if the input is absent, so a stage is in effect retried every frame until the player
 * acts. Stages pass control through the started and complete flags and the choice integers, which
 * a stage sets both to unlock the next stage and to keep itself from being started again. Inside a
 * stage, fixed WaitForSeconds delays space out startTextScroll coroutines that run side by side,
 * so a later line can begin before an earlier one has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System;
using UnityEngine.Events;

public class PrologueController : MonoBehaviour
{

    [Header("Prologue Start")]
    public TextMeshProUGUI line1;

    /// <summary>
    /// choice1, choice2 and choice3 are the three options revealed together at the end of the first
    /// stage. Their matching Text fields are the responses, shown only after that option's keyword
    /// is accepted.
    /// </summary>
    [Header("Prologue Branch 1.1")]
    public TextMeshProUGUI choice1;
    public TextMeshProUGUI choice1Text;
    public TextMeshProUGUI line1p1;
    public TextMeshProUGUI choice1p1;
    public TextMeshProUGUI choice1p1Text;
    public TextMeshProUGUI line1p1p1;
    public TextMeshProUGUI terminated1;

    [Header("Prologue Branch 1.2")]
    public TextMeshProUGUI choice1p2;
    public TextMeshProUGUI choice1p2Text;
    public TextMeshProUGUI line1p2p1;
    public TextMeshProUGUI line1p2p2;
    public TextMeshProUGUI terminated2;

    [Header("Prologue Branch 2.1")]
    public TextMeshProUGUI choice2;
    public TextMeshProUGUI choice2Text;
    public TextMeshProUGUI line2p1;
    public TextMeshProUGUI choice2p1;
    public TextMeshProUGUI choice2p1Text;
    public TextMeshProUGUI line2p1p1;
    public TextMeshProUGUI line2p1p2;
    public TextMeshProUGUI line2p1p3;
    public TextMeshProUGUI terminated3;

    [Header("Prologue Branch 2.2")]
    public TextMeshProUGUI choice2p2;
    public TextMeshProUGUI choice2p2Text;
    public TextMeshProUGUI line2p2;
    /// <summary>
    /// These ALT fields are used only on the path where "leave" is followed by "back".
    /// </summary>
    public TextMeshProUGUI ALTline3p1;
    public TextMeshProUGUI ALTchoice3p1;
    public TextMeshProUGUI ALTchoice3p1Text;
    public TextMeshProUGUI ALTline3p1p1;
    public TextMeshProUGUI ALTline3p1p2;
    public TextMeshProUGUI terminated4;

    [Header("Prologue Branch 3.1")]
    public TextMeshProUGUI choice3;
    public TextMeshProUGUI choice3Text;
    public TextMeshProUGUI line3p1;
    public TextMeshProUGUI choice3p1;
    public TextMeshProUGUI choice3p1Text;
    public TextMeshProUGUI line3p1p1;
    public TextMeshProUGUI line3p1p2;
    public TextMeshProUGUI terminated5;

    [Header("Prologue Branch 3.2")]
    public TextMeshProUGUI choice3p2;
    public TextMeshProUGUI choice3p2Text;
    /// <summary>
    /// These ALT fields are used only on the path where "hold" is followed by "deeper".
    /// </summary>
    public TextMeshProUGUI ALTline1p1;
    public TextMeshProUGUI ALTchoice1p1;
    public TextMeshProUGUI ALTchoice1p1Text;
    public TextMeshProUGUI ALTline1p1p1;
    public TextMeshProUGUI terminated6p1;
    public TextMeshProUGUI ALTchoice1p2;
    public TextMeshProUGUI ALTchoice1p2Text;
    public TextMeshProUGUI ALTline1p2p1;
    public TextMeshProUGUI ALTline1p2p2;
    public TextMeshProUGUI terminated6p2;

    [Header("Misc. Variables")]
    public InputField inputField;
    /// <summary>
    /// Seconds between characters in startTextScroll, so a line of n characters takes about n *
    /// textSpeed seconds to reveal.
    /// </summary>
    public float textSpeed;
    /// <summary>
    /// 0 until a keyword is accepted in prologueScripter2; then 1 for "deeper", 2 for "leave", 3
    /// for "hold".
    /// </summary>
    private int choiceOne = 0;
    /// <summary>
    /// Set to 1 for "shot" or 2 for "wait" by prologueScripter3p1p1, and also by
    /// prologueScripter3p3p2 on the "hold" branch, where the first of these never runs.
    /// </summary>
    private int choiceOnePointOne = 0;
    /// <summary>
    /// 1 for "eliminate" or 2 for "back" in prologueScripter3p2p1. prologueScripter3p2p2 then sets
    /// it to 1, which stops Update from starting that stage again.
    /// </summary>
    private int choiceOnePointTwo = 0;
    /// <summary>
    /// 1 for "shot" or 2 for "deeper" in prologueScripter3p3p1.
    /// </summary>
    private int choiceOnePointThree = 0;
    /// <summary>
    /// Each complete flag is set only at the end of a stage, after all its waits, and unlocks the
    /// stages that follow it in Update.
    /// </summary>
    private bool prologueComplete1 = false;
    private bool prologueComplete2 = false;
    private bool prologueComplete3 = false;
    private bool prologueComplete3p1 = false;
    private bool prologueComplete3p1p1 = false;
    private bool prologueComplete3p2 = false;
    private bool prologueComplete3p2p1 = false;
    private bool prologueComplete3p2p2 = false;
    private bool prologueComplete3p3 = false;
    private bool prologueComplete3p3p1 = false;
    private bool prologueComplete3p3p2 = false;
    /// <summary>
    /// Set the moment Return is accepted. This keeps Update from starting another copy of a
    /// Return-driven stage while it sits in its waits, because that stage's complete flag is not
    /// yet set.
    /// </summary>
    private bool prologueStarted1 = false;
    private bool prologueStarted3p1 = false;
    private bool prologueStarted3p2 = false;
    private bool prologueStarted3p3 = false;

    /// <summary>
    /// Runs before the first Update, so no stage can begin until every text is hidden;
    /// startTextScroll then reveals each one from zero. Every text field is used here, so any one
    /// left unassigned makes Start fail.
    /// </summary>
    void Start()
    {
        // Initialize all text to 0 characters
        ALTchoice1p1.maxVisibleCharacters = 0;
        ALTchoice1p1Text.maxVisibleCharacters = 0;
        ALTchoice1p2.maxVisibleCharacters = 0;
        ALTchoice1p2Text.maxVisibleCharacters = 0;
        ALTchoice3p1.maxVisibleCharacters = 0;
        ALTchoice3p1Text.maxVisibleCharacters = 0;
        ALTline1p1.maxVisibleCharacters = 0;
        ALTline1p1p1.maxVisibleCharacters = 0;
        ALTline1p2p1.maxVisibleCharacters = 0;
        ALTline1p2p2.maxVisibleCharacters = 0;
        ALTline3p1.maxVisibleCharacters = 0;
        ALTline3p1p1.maxVisibleCharacters = 0;
        ALTline3p1p2.maxVisibleCharacters = 0;
        choice1.maxVisibleCharacters = 0;
        choice1p1.maxVisibleCharacters = 0;
        choice1p1Text.maxVisibleCharacters = 0;
        choice1p2.maxVisibleCharacters = 0;
        choice1p2Text.maxVisibleCharacters = 0;
        choice1Text.maxVisibleCharacters = 0;
        choice2.maxVisibleCharacters = 0;
        choice2p1.maxVisibleCharacters = 0;
        choice2p1Text.maxVisibleCharacters = 0;
        choice2p2.maxVisibleCharacters = 0;
        choice2p2Text.maxVisibleCharacters = 0;
        choice2Text.maxVisibleCharacters = 0;
        choice3.maxVisibleCharacters = 0;
        choice3p1.maxVisibleCharacters = 0;
        choice3p1Text.maxVisibleCharacters = 0;
        choice3p2.maxVisibleCharacters = 0;
        choice3p2Text.maxVisibleCharacters = 0;
        choice3Text.maxVisibleCharacters = 0;
        line1.maxVisibleCharacters = 0;
        line1p1.maxVisibleCharacters = 0;
        line1p1p1.maxVisibleCharacters = 0;
        line1p2p1.maxVisibleCharacters = 0;
        line1p2p2.maxVisibleCharacters = 0;
        line2p1.maxVisibleCharacters = 0;
        line2p1p1.maxVisibleCharacters = 0;
        line2p1p2.maxVisibleCharacters = 0;
        line2p1p3.maxVisibleCharacters = 0;
        line2p2.maxVisibleCharacters = 0;
        line3p1.maxVisibleCharacters = 0;
        line3p1p1.maxVisibleCharacters = 0;
        line3p1p2.maxVisibleCharacters = 0;
        terminated1.maxVisibleCharacters = 0;
        terminated2.maxVisibleCharacters = 0;
        terminated3.maxVisibleCharacters = 0;
        terminated4.maxVisibleCharacters = 0;
        terminated5.maxVisibleCharacters = 0;
        terminated6p1.maxVisibleCharacters = 0;
        terminated6p2.maxVisibleCharacters = 0;
    }

    void Update()
    {
        // Started on every frame until Return is pressed. A coroutine started on a frame with no
        // Return press ends at once.
        if (!prologueComplete1 && !prologueStarted1) StartCoroutine(prologueScripter1());
        // This stage has no started flag. It keeps being started every frame until a keyword is
        // accepted, and clearing the input field keeps it from matching again during its own short
        // wait.
        if (!prologueComplete2 && prologueComplete1) StartCoroutine(prologueScripter2());
        // choiceOne selects which of the three branches follows stage 2. It stays 0 until a
        // keyword is accepted, so none of these start before that. The later choices work the same
        // way: a stage that takes a keyword starts only while its pick is still 0, and a stage that
        // follows a choice only after the pick that leads to it.
        if (!prologueComplete3p1 && prologueComplete2 && choiceOne == 1 && !prologueStarted3p1) StartCoroutine(prologueScripter3p1());
        if (!prologueComplete3p1p1 && prologueComplete3p1 && choiceOnePointOne == 0) StartCoroutine(prologueScripter3p1p1());
        if (!prologueComplete3p2 && prologueComplete2 && choiceOne == 2 && !prologueStarted3p2) StartCoroutine(prologueScripter3p2());
        if (!prologueComplete3p2p1 && prologueComplete3p2 && choiceOnePointTwo == 0) StartCoroutine(prologueScripter3p2p1());
        if (!prologueComplete3p2p2 && prologueComplete3p2p1 && choiceOnePointTwo == 2) StartCoroutine(prologueScripter3p2p2());
        if (!prologueComplete3p3 && prologueComplete2 && choiceOne == 3 && !prologueStarted3p3) StartCoroutine(prologueScripter3p3());
        if (!prologueComplete3p3p1 && prologueComplete3p3 && choiceOnePointThree == 0) StartCoroutine(prologueScripter3p3p1());
        // This stage records its pick in choiceOnePointOne, which is still 0 on the "hold" branch.
        // Once "shot" or "wait" is accepted it turns nonzero and Update stops starting the stage.
        if (!prologueComplete3p3p2 && prologueComplete3p3p1 && choiceOnePointThree == 2 && choiceOnePointOne == 0) StartCoroutine(prologueScripter3p3p2());
    }

    /// <summary>
    /// The Return check runs in the frame Update starts this coroutine, so Input.GetKeyDown
    /// reflects that frame.
    /// </summary>
    IEnumerator prologueScripter1()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Set before the first yield. Otherwise Update would start a fresh copy every frame
            // during the 3.75 s wait.
            prologueStarted1 = true;
            StartCoroutine(startTextScroll(line1));
            // The options start scrolling 3.75 s after line1 starts, whether or not line1 has
            // finished. If line1 is longer than 3.75 / textSpeed characters, both scroll at once.
            yield return new WaitForSeconds(3.75f);
            StartCoroutine(startTextScroll(choice1));
            StartCoroutine(startTextScroll(choice2));
            StartCoroutine(startTextScroll(choice3));
            prologueComplete1 = true;
        }
    }

    /// <summary>
    /// The three branches differ only in the choiceOne value and the response line they reveal.
    /// </summary>
    IEnumerator prologueScripter2()
    {
        if (checkChoice(inputField, "deeper"))
        {
            // Cleared so checkChoice cannot match again on a later frame while this copy waits 0.1
            // s.
            inputField.text = "";
            choiceOne = 1;
            // All three options are hidden at once, and the chosen response appears 0.1 s later.
            choice1.maxVisibleCharacters = 0;
            choice2.maxVisibleCharacters = 0;
            choice3.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(startTextScroll(choice1Text));
            // Set after the wait. The Return press that picked the keyword lies in an earlier
            // frame, so the next stage needs a second Return press.
            prologueComplete2 = true;
        }
        else if (checkChoice(inputField, "leave"))
        {
            inputField.text = "";
            choiceOne = 2;
            choice1.maxVisibleCharacters = 0;
            choice2.maxVisibleCharacters = 0;
            choice3.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(startTextScroll(choice2Text));
            prologueComplete2 = true;
        }
        else if (checkChoice(inputField, "hold"))
        {
            inputField.text = "";
            choiceOne = 3;
            choice1.maxVisibleCharacters = 0;
            choice2.maxVisibleCharacters = 0;
            choice3.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(startTextScroll(choice3Text));
            prologueComplete2 = true;
        }
    }

    /// <summary>
    /// Waits for a fresh Return press once choice1Text has started, then shows the next line and,
    /// 2.5 s later, two more options.
    /// </summary>
    IEnumerator prologueScripter3p1()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            prologueStarted3p1 = true;
            StartCoroutine(startTextScroll(line1p1));
            yield return new WaitForSeconds(2.5f);
            StartCoroutine(startTextScroll(choice1p1));
            StartCoroutine(startTextScroll(choice1p2));
            prologueComplete3p1 = true;
        }
    }

    /// <summary>
    /// Both keywords end in a terminated text. On "shot" it starts 4 s after the pick; on "wait" it
    /// starts 10.6 s after (0.1 + 2 + 3.5 + 5).
    /// </summary>
    IEnumerator prologueScripter3p1p1()
    {
        if (checkChoice(inputField, "shot"))
        {
            inputField.text = "";
            // Setting the pick to nonzero is what stops Update from starting this stage again
            // during the waits that follow.
            choiceOnePointOne = 1;
            choice1p1.maxVisibleCharacters = 0;
            choice1p2.maxVisibleCharacters = 0;
            StartCoroutine(startTextScroll(choice1p1Text));
            yield return new WaitForSeconds(1f);
            StartCoroutine(startTextScroll(line1p1p1));
            yield return new WaitForSeconds(3f);
            StartCoroutine(startTextScroll(terminated1));
            prologueComplete3p1p1 = true;
        }
        else if (checkChoice(inputField, "wait"))
        {
            inputField.text = "";
            choiceOnePointOne = 2;
            choice1p1.maxVisibleCharacters = 0;
            choice1p2.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(startTextScroll(choice1p2Text));
            yield return new WaitForSeconds(2f);
            StartCoroutine(startTextScroll(line1p2p1));
            yield return new WaitForSeconds(3.5f);
            StartCoroutine(startTextScroll(line1p2p2));
            yield return new WaitForSeconds(5f);
            StartCoroutine(startTextScroll(terminated2));
            prologueComplete3p1p1 = true;
        }
    }

    /// <summary>
    /// Unlike the "deeper" branch, this waits 2 s after the Return press before line2p1 begins.
    /// </summary>
    IEnumerator prologueScripter3p2()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            prologueStarted3p2 = true;
            yield return new WaitForSeconds(2f);
            StartCoroutine(startTextScroll(line2p1));
            yield return new WaitForSeconds(2.5f);
            StartCoroutine(startTextScroll(choice2p1));
            StartCoroutine(startTextScroll(choice2p2));
            prologueComplete3p2 = true;
        }
    }

    /// <summary>
    /// "eliminate" ends in terminated3. "back" instead ends by revealing the ALTchoice3p1 prompt,
    /// and its complete flag then unlocks prologueScripter3p2p2.
    /// </summary>
    IEnumerator prologueScripter3p2p1()
    {
        if (checkChoice(inputField, "eliminate"))
        {
            inputField.text = "";
            choiceOnePointTwo = 1;
            choice2p1.maxVisibleCharacters = 0;
            choice2p2.maxVisibleCharacters = 0;
            StartCoroutine(startTextScroll(choice2p1Text));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(startTextScroll(line2p1p1));
            yield return new WaitForSeconds(1f);
            StartCoroutine(startTextScroll(line2p1p2));
            yield return new WaitForSeconds(1f);
            StartCoroutine(startTextScroll(line2p1p3));
            yield return new WaitForSeconds(4f);
            StartCoroutine(startTextScroll(terminated3));
            prologueComplete3p2p1 = true;
        }
        else if (checkChoice(inputField, "back"))
        {
            inputField.text = "";
            choiceOnePointTwo = 2;
            choice2p1.maxVisibleCharacters = 0;
            choice2p2.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(startTextScroll(choice2p2Text));
            yield return new WaitForSeconds(2f);
            StartCoroutine(startTextScroll(line2p2));
            yield return new WaitForSeconds(3.5f);
            StartCoroutine(startTextScroll(ALTline3p1));
            yield return new WaitForSeconds(5f);
            // ALTchoice3p1 starts 10.6 s after the pick, and the complete flag below is set in
            // that same frame.
            StartCoroutine(startTextScroll(ALTchoice3p1));
            prologueComplete3p2p1 = true;
        }
    }

    /// <summary>
    /// Only "shot" is accepted. Any other text leaves this stage being started again every frame
    /// with nothing happening.
    /// </summary>
    IEnumerator prologueScripter3p2p2()
    {
        if (checkChoice(inputField, "shot"))
        {
            inputField.text = "";
            // Changing the pick from 2 to 1 makes Update's choiceOnePointTwo == 2 test false, so
            // no second copy starts during the waits.
            choiceOnePointTwo = 1;
            ALTchoice3p1.maxVisibleCharacters = 0;
            StartCoroutine(startTextScroll(ALTchoice3p1Text));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(startTextScroll(ALTline3p1p1));
            yield return new WaitForSeconds(1f);
            // Sets to zero the lines this path revealed earlier, one second after ALTline3p1p1
            // began, before ALTline3p1p2 is shown.
            line1.maxVisibleCharacters = 0;
            choice2Text.maxVisibleCharacters = 0;
            line2p1.maxVisibleCharacters = 0;
            choice2p2Text.maxVisibleCharacters = 0;
            line2p2.maxVisibleCharacters = 0;
            ALTline3p1.maxVisibleCharacters = 0;
            ALTchoice3p1Text.maxVisibleCharacters = 0;
            ALTline3p1p1.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(1f);
            StartCoroutine(startTextScroll(ALTline3p1p2));
            yield return new WaitForSeconds(4f);
            StartCoroutine(startTextScroll(terminated4));
            prologueComplete3p2p2 = true;
        }
    }

    /// <summary>
    /// Mirrors prologueScripter3p2 for choiceOne == 3: a 2 s delay, then line3p1, then two options
    /// 2.5 s later.
    /// </summary>
    IEnumerator prologueScripter3p3()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            prologueStarted3p3 = true;
            yield return new WaitForSeconds(2f);
            StartCoroutine(startTextScroll(line3p1));
            yield return new WaitForSeconds(2.5f);
            StartCoroutine(startTextScroll(choice3p1));
            StartCoroutine(startTextScroll(choice3p2));
            prologueComplete3p3 = true;
        }
    }

    /// <summary>
    /// "shot" ends in terminated5 after 5 s. "deeper" instead reveals two further options 5.6 s
    /// after the pick, and its complete flag unlocks prologueScripter3p3p2.
    /// </summary>
    IEnumerator prologueScripter3p3p1()
    {
        if (checkChoice(inputField, "shot"))
        {
            inputField.text = "";
            choiceOnePointThree = 1;
            choice3p1.maxVisibleCharacters = 0;
            choice3p2.maxVisibleCharacters = 0;
            StartCoroutine(startTextScroll(choice3p1Text));
            yield return new WaitForSeconds(1f);
            StartCoroutine(startTextScroll(line3p1p1));
            yield return new WaitForSeconds(1f);
            StartCoroutine(startTextScroll(line3p1p2));
            yield return new WaitForSeconds(3f);
            StartCoroutine(startTextScroll(terminated5));
            prologueComplete3p3p1 = true;
        }
        else if (checkChoice(inputField, "deeper"))
        {
            inputField.text = "";
            choiceOnePointThree = 2;
            choice3p1.maxVisibleCharacters = 0;
            choice3p2.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(startTextScroll(choice3p2Text));
            yield return new WaitForSeconds(2f);
            StartCoroutine(startTextScroll(ALTline1p1));
            yield return new WaitForSeconds(3.5f);
            StartCoroutine(startTextScroll(ALTchoice1p1));
            StartCoroutine(startTextScroll(ALTchoice1p2));
            prologueComplete3p3p1 = true;
        }
    }

    /// <summary>
    /// Reads and writes choiceOnePointOne. On this branch nothing else has set it, so a nonzero
    /// value here means this stage has already taken its pick.
    /// </summary>
    IEnumerator prologueScripter3p3p2()
    {
        if (checkChoice(inputField, "shot"))
        {
            inputField.text = "";
            choiceOnePointOne = 1;
            ALTchoice1p1.maxVisibleCharacters = 0;
            ALTchoice1p2.maxVisibleCharacters = 0;
            StartCoroutine(startTextScroll(ALTchoice1p1Text));
            yield return new WaitForSeconds(1f);
            // Sets to zero the lines revealed earlier on the "hold" then "deeper" path, including
            // the response that started one second before.
            line1.maxVisibleCharacters = 0;
            choice3Text.maxVisibleCharacters = 0;
            line3p1.maxVisibleCharacters = 0;
            choice3p2Text.maxVisibleCharacters = 0;
            ALTline1p1.maxVisibleCharacters = 0;
            ALTchoice1p1Text.maxVisibleCharacters = 0;
            StartCoroutine(startTextScroll(ALTline1p1p1));
            yield return new WaitForSeconds(3f);
            StartCoroutine(startTextScroll(terminated6p1));
            prologueComplete3p3p2 = true;
        }
        else if (checkChoice(inputField, "wait"))
        {
            inputField.text = "";
            choiceOnePointOne = 2;
            ALTchoice1p1.maxVisibleCharacters = 0;
            ALTchoice1p2.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(startTextScroll(ALTchoice1p2Text));
            yield return new WaitForSeconds(1f);
            // The same lines are cleared on the "wait" path. Here a further 2 s pause follows
            // before ALTline1p2p1.
            line1.maxVisibleCharacters = 0;
            choice3Text.maxVisibleCharacters = 0;
            line3p1.maxVisibleCharacters = 0;
            choice3p2Text.maxVisibleCharacters = 0;
            ALTline1p1.maxVisibleCharacters = 0;
            ALTchoice1p2Text.maxVisibleCharacters = 0;
            yield return new WaitForSeconds(2f);
            StartCoroutine(startTextScroll(ALTline1p2p1));
            yield return new WaitForSeconds(3.5f);
            StartCoroutine(startTextScroll(ALTline1p2p2));
            yield return new WaitForSeconds(5f);
            StartCoroutine(startTextScroll(terminated6p2));
            prologueComplete3p3p2 = true;
        }
    }

    /// <summary>
    /// Reveals text from zero characters up to its full count, one character per textSpeed seconds.
    /// Other coroutines start it and do not wait for it.
    /// </summary>
    IEnumerator startTextScroll(TextMeshProUGUI text)
    {
        // Read once at the start, so a change to the text while it scrolls does not change where
        // the reveal stops.
        int totalVisibleCharacters = text.textInfo.characterCount;
        var counter = 0;

        while (true)
        {
            // The loop stops when counter reaches the total, so counter never exceeds it and the
            // modulo always returns counter. For 3 characters it shows 0, 1, 2, 3 and then stops
            // after three waits.
            int visibleCount = counter % (totalVisibleCharacters + 1);

            text.maxVisibleCharacters = visibleCount;

            // With empty text the total is 0, so this breaks on the first pass with nothing shown
            // and no wait.
            if (visibleCount >= totalVisibleCharacters)
            {
                break;
            }

            counter += 1;

            // Yields after each step except the last, so an n-character line takes n waits.
            yield return new WaitForSeconds(textSpeed);
        }
    }

    /// <summary>
    /// Matches only when the whole field equals the keyword, ignoring case ("Deeper" matches,
    /// "deeper " does not), and only in the frame Return goes down.
    /// </summary>
    bool checkChoice(InputField input, string choice)
    {
        // Input.GetKeyDown holds for the whole frame, so each else-if in a stage can test its own
        // keyword against the same press.
        if (input.text.Equals(choice, StringComparison.OrdinalIgnoreCase) && Input.GetKeyDown(KeyCode.Return))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
