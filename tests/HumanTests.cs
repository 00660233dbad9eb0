/*
 * Plays the human in seed 1's Game scene: the movement ramp, the camera and minimap following,
 * holding Interact to open chests, taking and returning items, unsealing doors with a key, and
 * lighting the candelabro for the human win. Begin waits until the chests are filled and caches
 * the player in a static field. StandAt teleports and lets one frame pass so the new position
 * takes effect before the next check. Several tests write the player's counters directly instead
 * of collecting items.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HumanTests
{
    static playerBehaviour human;

    /// <summary>
    /// Seed 1's house after SetChests.
    /// </summary>
    static void Begin()
    {
        Play.Start("Game", 1);
        Play.Hold(26);
        human = Play.Find<playerBehaviour>();
    }

    static void StandAt(Vector3 point)
    {
        human.transform.position = point;
        Play.Hold(1);
    }

    [Fact]
    public void MovingRampsUpAndStopsAtOnce()
    {
        Play.Start("Game", 1);
        Play.Hold(1);
        var body = Play.Find<Rigidbody2D>();
        Play.Hold(10, "Horizontal");
        // Ten frames of input give 0.4, a ramp of 0.04 a frame.
        Assert.Equal(0.4f, body.velocity.x, 3);
        Assert.Equal(1, body.transform.GetChild(0).GetComponent<Animator>().GetFloat("xAxis"));
        Play.Hold(30, "Horizontal", "Vertical=-1");
        // Thirty more frames cap each axis at 1 with no diagonal scaling, so velocity is (1, -1).
        Assert.Equal(1, body.velocity.x, 3);
        Assert.Equal(-1, body.velocity.y, 3);
        Play.Hold(1);
        // One frame without input drops velocity to zero, and the next push ramps up from zero to
        // 0.4 again.
        Assert.Equal(0, body.velocity.x);
        Play.Hold(10, "Horizontal");
        Assert.Equal(0.4f, body.velocity.x, 3);
    }

    [Fact]
    public void TheCameraFollowsAcrossARoomEdgeAndBack()
    {
        Play.Start("Game", 1);
        Play.Hold(30);
        var camera = Play.Find<CameraMovementTrigger>().transform.parent;
        Play.Hold(60, "Horizontal");
        // Twenty idle frames after each walk let the camera settle on the room's column.
        Play.Hold(20);
        Assert.Equal("(1.00, 0.00, -10.00)", camera.position.ToString());
        Play.Hold(60, "Horizontal=-1");
        Play.Hold(20);
        Assert.Equal("(0.00, 0.00, -10.00)", camera.position.ToString());
    }

    [Fact]
    public void TheMinimapShowsTheRoomTheHumanIsIn()
    {
        Begin();
        SpriteRenderer Radar(int column) => houseSetup.Instance.rooms[0][column].transform.GetChild(5).GetComponent<SpriteRenderer>();
        Assert.True(Radar(0).enabled);
        // (1, 0) lies in room (0,1), so its radar turns on and the previous room's turns off.
        StandAt(new Vector3(1, 0, 0));
        Assert.True(Radar(1).enabled);
        Assert.False(Radar(0).enabled);
    }

    [Fact]
    public void AChestOpensByHoldingAndGivesAndTakesOneItem()
    {
        Begin();
        var chest = Object.FindObjectsOfType<Chest>().First(c => c.hasKey);
        var sprite = chest.GetComponent<SpriteRenderer>();
        StandAt(chest.transform.position);
        Play.Hold(10, "Interact");
        Assert.True(human.MeterBar.activeSelf);
        // The meter shows while Interact is held; 50 held frames in all reveal the sprite for the
        // chest's content.
        Play.Hold(40, "Interact");
        Assert.Equal("chest with key", sprite.sprite.name);
        Play.Hold(1);
        // An idle frame separates the presses; the first press takes the key, raising keys and the
        // items text to 1 and showing the opened sprite.
        Play.Hold(1, "Interact");
        Play.Hold(1);
        Assert.Equal(1, human.keys);
        Assert.Equal("1", human.ItemsAmount.text);
        Assert.Equal("chest opened", sprite.sprite.name);
        // A second press puts the key back, so keys and the text return to 0 and hasKey stays
        // true.
        Play.Hold(1, "Interact");
        Play.Hold(1);
        Assert.Equal(0, human.keys);
        Assert.True(chest.hasKey);
        Assert.Equal("0", human.ItemsAmount.text);
    }

    [Fact]
    public void AKeyOpensASealedDoorAndItsTwin()
    {
        Begin();
        // Index 2 seals room (1,0)'s east door and room (1,1)'s west twin.
        houseSetup.Instance.rooms[1][0].SetWallByIndex(2, true);
        human.keys = 1;
        human.items = 1;
        // x 0.45 is near the east edge of column 0.
        StandAt(new Vector3(0.45f, -1, 0));
        Play.Hold(1, "Interact");
        // The near door opens on the Interact frame and its twin one frame later; the key and the
        // item are spent.
        Assert.False(HouseTests.Door(1, 0, 3).activeSelf);
        Assert.True(HouseTests.Door(1, 1, 2).activeSelf);
        Play.Hold(1);
        Assert.False(HouseTests.Door(1, 1, 2).activeSelf);
        Assert.Equal(0, human.keys);
        Assert.Equal(0, human.items);
    }

    [Fact]
    public void TwoCandlesAndTheLighterWin()
    {
        Begin();
        var candelabro = Object.FindObjectsOfType<SetGMCandelabro>().First().transform.parent.position;
        var gm = GameManager.instance;
        // Walking off mid-hold hides the meter and loses the progress.
        human.velas = 1;
        human.items = 1;
        StandAt(candelabro);
        Play.Hold(90, "Interact");
        // Because gm.velas is 1 after the loop's first pass, this 90-frame hold delivered nothing.
        var chest = Object.FindObjectsOfType<Chest>().First(c => !c.opened);
        StandAt(chest.transform.position);
        Assert.False(human.MeterOverlay.activeSelf);
        Play.Hold(10, "Interact");
        Assert.False(chest.opened);
        for (int vela = 1; vela <= 2; vela++)
        {
            // Each pass reloads one candle and one item and holds 110 frames: gm.velas counts up,
            // the human's falls to 0, and that slot shows the unlit sprite.
            human.velas = 1;
            human.items = 1;
            StandAt(candelabro);
            Play.Hold(110, "Interact");
            Assert.Equal(vela, gm.velas);
            Assert.Equal(0, human.velas);
            Assert.Equal("vela apagada", (vela == 1 ? gm.Vela1 : gm.Vela2).sprite.name);
        }
        human.hasLighter = true;
        // Still at the candelabro with the lighter and both candles placed, 110 frames light both,
        // and ten frames later WinHuman loads.
        Play.Hold(110, "Interact");
        Assert.Equal("vela prendida", gm.Vela1.sprite.name);
        Assert.Equal("vela prendida", gm.Vela2.sprite.name);
        Play.Hold(10);
        Assert.Equal("WinHuman", Engine.scene);
    }
}
