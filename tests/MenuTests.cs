/*
 * Covers the menu and end-scene buttons, the DOTween wait instructions used in coroutines, and
 * doorConnect's console logging. Printed swaps Console.Out for a StringWriter around an action and
 * restores it in finally even if the action throws, then returns the captured text. Waiter is a
 * MonoBehaviour host that records, per name, the frame on which each wait instruction let its
 * coroutine resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static string Printed(Action action)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    [Fact]
    public void MenuButtonsLoadTheGameAndOpenThePage()
    {
        // Each button is clicked in a freshly started MainMenu and must load Game.
        foreach (var button in new[] { "loadGame", "callUE" })
        {
            Play.Start("MainMenu");
            Play.Click(button);
            Assert.Equal("Game", Engine.scene);
        }
        Play.Start("MainMenu");
        // Clicking OpenLink writes an OpenURL line with an https address to the console, and the
        // scene stays MainMenu.
        Assert.Contains("OpenURL https://", Printed(() => Play.Click("OpenLink")));
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void EndScenesGoBackToTheMenu()
    {
        Play.Start("WinHuman");
        Play.Hold(1, "Submit");
        Assert.Equal("MainMenu", Engine.scene);
        Play.Start("WinGhost");
        Play.Click("Reset");
        Assert.Equal("MainMenu", Engine.scene);
    }

    class Waiter : MonoBehaviour
    {
        public Dictionary<string, int> resumed = new Dictionary<string, int>();

        public IEnumerator Wait(string name, CustomYieldInstruction instruction)
        {
            yield return instruction;
            // Runs on the frame the instruction stops waiting; a later resume under the same name
            // would overwrite the entry.
            resumed[name] = Engine.frame;
        }
    }

    [Fact]
    public void CoroutinesWaitOnATween()
    {
        // WinHuman serves as a running scene; a 0.1 s tween is then started alongside six waits on
        // it.
        Play.Start("WinHuman");
        var mover = new GameObject("mover");
        var waiter = mover.AddComponent<Waiter>();
        var tween = mover.transform.DOMove(new Vector3(1, 0, 0), 0.1f);
        waiter.StartCoroutine(waiter.Wait("start", new DOTweenCYInstruction.WaitForStart(tween)));
        waiter.StartCoroutine(waiter.Wait("position", new DOTweenCYInstruction.WaitForPosition(tween, 0.05f)));
        waiter.StartCoroutine(waiter.Wait("loops", new DOTweenCYInstruction.WaitForElapsedLoops(tween, 1)));
        waiter.StartCoroutine(waiter.Wait("completion", new DOTweenCYInstruction.WaitForCompletion(tween)));
        waiter.StartCoroutine(waiter.Wait("kill", new DOTweenCYInstruction.WaitForKill(tween)));
        waiter.StartCoroutine(waiter.Wait("rewind", new DOTweenCYInstruction.WaitForRewind(tween)));
        int first = Engine.frame;
        Play.Hold(10);
        var at = waiter.resumed;
        // WaitForStart releases on the next frame and the 0.05 position wait two frames later; the
        // loop, completion and rewind waits release on the same frame as the kill wait, after the
        // position wait.
        Assert.Equal(first + 1, at["start"]);
        Assert.Equal(first + 3, at["position"]);
        Assert.True(at["kill"] > at["position"]);
        Assert.Equal(new[] { at["kill"], at["kill"], at["kill"] }, new[] { at["loops"], at["completion"], at["rewind"] });
        Assert.Equal("(1.00, 0.00, 0.00)", mover.transform.position.ToString());
    }

    [Fact]
    public void DoorConnectLogsTheCollidersNearTheOrigin()
    {
        Play.Start("WinHuman");
        var door = new GameObject("door");
        door.AddComponent<doorConnect>();
        // With no collider near, disabling the door logs nothing; a Chest-tagged collider at the
        // origin, where both objects start, makes the next disable print one line naming the tag.
        Assert.Equal("", Printed(() => door.SetActive(false)));
        new GameObject("near") { tag = "Chest" }.AddComponent<Collider>();
        door.SetActive(true);
        Assert.Equal("obj con tag Chest", Printed(() => door.SetActive(false)).Trim());
    }
}
