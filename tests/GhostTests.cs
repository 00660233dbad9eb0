/*
 * Drives the ghost through a seeded Game scene frame by frame and checks its room-to-room
 * stepping, energy accounting, abilities and the lose overlay that contact with the human fades.
 * Begin starts a scene and caches the ghost in a static field, so each test calls Begin first and
 * tests cannot run side by side. Positions are compared as formatted strings, with x as the room
 * column and y as minus the row.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GhostTests
{
    static ghostBehaviour ghost;

    static void Begin(int seed)
    {
        Play.Start("Game", seed);
        Play.Hold(13);
        ghost = Play.Find<ghostBehaviour>();
    }

    [Fact]
    public void TheGhostStepsOneRoomWithinTheGridForEnergy()
    {
        Begin(1);
        Assert.Equal("(2.00, -1.00)", ((Vector2)ghost.transform.position).ToString());
        float energy = ghost.Energy;
        // A step right from column 2 would leave the three-column grid, so only "left" moves,
        // ending at (1, -1).
        Play.Hold(1, "right");
        Play.Hold(1, "left");
        Assert.Equal("(1.00, -1.00)", ((Vector2)ghost.transform.position).ToString());
        // One idle frame gains 0.004, as the seal test shows, so two frames add 0.008 and the
        // single step costs 0.2.
        Assert.Equal(energy + 0.008f - 0.2f, ghost.Energy, 3);
        Play.Hold(10);
        Play.Hold(5, "HorizontalPro=-1");
        Assert.Equal("(0.00, -1.00)", ((Vector2)ghost.transform.position).ToString());
        // The bar's second child is scaled in x to the current energy.
        Assert.Equal(ghost.Energy, Play.Find<barBehaviour>().transform.GetChild(1).localScale.x);
        var warning = ghost.warning;
        // A step the house refuses leaves the ghost in place and shows the warning, which is off
        // again 51 frames later.
        Play.Hold(1, "up");
        Assert.True(warning.enabled);
        Assert.Equal("(0.00, -1.00)", ((Vector2)ghost.transform.position).ToString());
        Play.Hold(51);
        Assert.False(warning.enabled);
    }

    [Fact]
    public void ShowLightsTheDotAndBombDropsADoppelThatDrains()
    {
        Begin(1);
        var dot = ghost.GetComponent<MeshRenderer>();
        // After 90 idle frames the dot is off, so the Show frame is what lights it.
        Play.Hold(90);
        Assert.False(dot.enabled);
        float energy = ghost.Energy;
        Play.Hold(1, "Show");
        Assert.True(dot.enabled);
        Play.Hold(1, "Bomb");
        var doppel = Play.Find<doppelBehaviour>();
        Assert.Equal("(2.00, -1.00)", ((Vector2)doppel.transform.position).ToString());
        // Two frames of gain (0.008) minus the Show and Bomb costs; the doppel sits where the
        // ghost stood when Bomb was pressed.
        Assert.Equal(energy + 0.008f - 0.166f - 0.333f, ghost.Energy, 3);
        Play.Hold(100);
        Assert.False(dot.enabled);
        // The ghost steps away first, so the 0.5 alpha after 25 frames comes from the doppel
        // alone, matching 25 frames on the ghost in the last test.
        Play.Hold(1, "left");
        Play.Find<playerBehaviour>().transform.position = doppel.transform.position;
        Play.Hold(25);
        Assert.Equal(0.5f, Play.Find<loseManager>().transform.GetChild(0).GetComponent<SpriteRenderer>().color.a, 2);
    }

    [Fact]
    public void SealingActivatesADoorAndItsTwinOnlyOnADoorSide()
    {
        // Seed 5: the ghost's room (1,2) has a door north and a wall west.
        Begin(5);
        Play.Hold(100);
        float energy = ghost.Energy;
        Play.Hold(1, "WallWest");
        // WallWest on a wall side seals nothing and costs nothing; the frame's 0.004 gain is the
        // whole difference.
        Assert.Equal(energy + 0.004f, ghost.Energy, 4);
        Assert.False(HouseTests.Door(1, 2, 2).activeSelf);
        Play.Hold(1, "WallNorth");
        Assert.True(HouseTests.Door(1, 2, 0).activeSelf);
        Assert.True(HouseTests.Door(0, 2, 1).activeSelf);
        // Sealing the north door also activates the south door of room (0,2) above; two frames of
        // gain less a seal cost of 0.66.
        Assert.Equal(energy + 0.008f - 0.66f, ghost.Energy, 4);
    }

    [Fact]
    public void TouchingTheGhostFadesTheOverlayUntilTheGhostWins()
    {
        Begin(1);
        var human = Play.Find<playerBehaviour>().transform;
        var overlay = Play.Find<loseManager>().transform.GetChild(0).GetComponent<SpriteRenderer>();
        human.position = ghost.transform.position;
        Play.Hold(25);
        Assert.Equal(0.5f, overlay.color.a, 2);
        human.position = new Vector3(0, 0, 0);
        Play.Hold(15);
        // Away from the ghost the alpha climbs at 0.66 of 0.02 per frame, so 15 frames add about
        // 0.2, to roughly 0.7.
        Assert.Equal(0.5f + 15 * 0.02f * 0.66f, overlay.color.a, 2);
        human.position = ghost.transform.position;
        // At the 0.02 per frame the first contact implies, 30 frames leave about 0.1, so the scene
        // is still Game; within ten more it reaches zero and WinGhost loads.
        Play.Hold(30);
        Assert.Equal("Game", Engine.scene);
        Play.Hold(10);
        Assert.Equal("WinGhost", Engine.scene);
    }
}
