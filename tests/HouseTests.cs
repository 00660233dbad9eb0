/*
 * Checks seed 1's house: the 2 by 3 grid, how neighbouring rooms agree on shared sides, which wall
 * pieces each side state shows, the minimap camera and radars, chest and item placement, door
 * sealing with twins, and the cornered check that walks openings. Door is a helper that GhostTests
 * and HumanTests also use. The assembly attribute turns off parallel runs, because the tests share
 * static state such as houseSetup.Instance and Engine.scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HouseTests
{
    /// <summary>
    /// The door object of a room's side, in the order N, S, W, E.
    /// </summary>
    public static GameObject Door(int row, int column, int side) =>
        houseSetup.Instance.rooms[row][column].transform.Find("puertas").GetChild(side).gameObject;

    [Fact]
    public void RoomsShareTheirSidesAndTheOuterSidesAreWalls()
    {
        Play.Start("Game", 1);
        Play.Find<playerBehaviour>().transform.position = new Vector3(1, -1, 0);
        Play.Hold(10);
        var rooms = houseSetup.Instance.rooms;
        Assert.Equal(2, rooms.Length);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(3, rooms[i].Length);
            for (int j = 0; j < 3; j++)
            {
                var s = rooms[i][j].wallStates;
                // A room's north state must equal the south state of the room above, and its west
                // state the east state of its left neighbour; the top row and left column have
                // walls (0) there.
                Assert.Equal(i == 0 ? 0 : rooms[i - 1][j].wallStates[1], s[0]);
                Assert.Equal(j == 0 ? 0 : rooms[i][j - 1].wallStates[3], s[2]);
                // Only the east edge is checked here; the bottom edge follows the forced-door rule
                // below.
                if (j == 2) Assert.Equal(0, s[3]);
                // A bottom room whose other sides are all walls gets the forced south door.
                if (i == 1) Assert.Equal(s[0] == 0 && s[2] == 0 && s[3] == 0 ? 1 : 0, s[1]);
                for (int side = 0; side < 4; side++)
                {
                    var wall = rooms[i][j].transform.GetChild(side);
                    // State 0 shows child 0; states 0 and 1 show child 1; state 2, an opening,
                    // shows neither.
                    Assert.Equal(s[side] == 0, wall.GetChild(0).gameObject.activeSelf);
                    Assert.Equal(s[side] != 2, wall.GetChild(1).gameObject.activeSelf);
                }
            }
        }
        // The minimap camera centres on the grid: columns 0 to 2 give x 1, and rows at y 0 and -1
        // give y -0.5.
        Assert.Equal(new Vector3(1, -0.5f, -10).ToString(), houseSetup.Instance.minimapCam.position.ToString());
        var firstRadar = rooms[0][0].transform.GetChild(5).GetComponent<SpriteRenderer>();
        Assert.False(firstRadar.enabled);
        // Room (0,0)'s radar is still off after these frames and on two frames later.
        Play.Hold(2);
        Assert.True(firstRadar.enabled);

        // Seed 13, three by three: the middle room rolls four openings, so its south side becomes a
        // door with its frame.
        Play.Start("Game", 13);
        // The size is changed before the first frame, so the house is generated three by three.
        Play.Find<houseSetup>().roomHeight = 3;
        Play.Find<houseSetup>().roomWidth = 3;
        Play.Hold(1);
        Assert.Equal(new[] { 2, 1, 2, 2 }, houseSetup.Instance.rooms[1][1].wallStates);
        Assert.True(houseSetup.Instance.rooms[1][1].transform.GetChild(1).GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void SpawnPointsFollowTheSplitAndTheItemsGoIntoChests()
    {
        Play.Start("Game", 1);
        // Set before the first frame; one frame later twelve chest spots are listed, and 25 frames
        // after that eleven Chest objects hold one key, two candles and one lighter, beside two
        // SetGMCandelabro objects.
        Play.Find<GameManager>().decorationOrChest = 100;
        Play.Hold(1);
        Assert.Equal(12, GameManager.instance.chests.Count);
        Play.Hold(25);
        var chests = Object.FindObjectsOfType<Chest>();
        Assert.Equal(11, chests.Length);
        Assert.Equal(1, chests.Count(c => c.hasKey));
        Assert.Equal(2, chests.Count(c => c.hasVela));
        Assert.Equal(1, chests.Count(c => c.hasLighter));
        Assert.Equal(2, Object.FindObjectsOfType<SetGMCandelabro>().Length);
    }

    [Fact]
    public void SetWallByIndexSealsTheDoorAndItsTwin()
    {
        Play.Start("Game", 1);
        Play.Hold(1);
        // SetWallByIndex numbers sides unlike Door: index 0 seals north and index 3 seals west,
        // and each call also activates the neighbour's matching door.
        houseSetup.Instance.rooms[1][0].SetWallByIndex(0, true);
        Assert.True(Door(1, 0, 0).activeSelf);
        Assert.True(Door(0, 0, 1).activeSelf);
        houseSetup.Instance.rooms[1][1].SetWallByIndex(3, true);
        Assert.True(Door(1, 1, 2).activeSelf);
        Assert.True(Door(1, 0, 3).activeSelf);
    }

    [Fact]
    public void CorneredCheckFollowsOpeningsToEveryDoor()
    {
        // Seed 1: room (0,1) opens east to (0,2), which opens south to (1,2), whose west side is a door.
        Play.Start("Game", 1);
        Play.Hold(1);
        Assert.Equal(1, houseSetup.Instance.rooms[1][2].wallStates[2]);
        // With that west door inactive there is a way out, so (0,1) is not cornered.
        Assert.False(houseSetup.Instance.callCorneredCheck(0, 1));
        foreach (var room in houseSetup.Instance.rooms.SelectMany(row => row))
        {
            for (int side = 0; side < 4; side++)
            {
                room.transform.Find("puertas").GetChild(side).gameObject.SetActive(true);
            }
        }
        // With every door active no way out remains; reopening the one door reached through (0,2)
        // and (1,2) clears the result again.
        Assert.True(houseSetup.Instance.callCorneredCheck(0, 1));
        Door(1, 2, 2).SetActive(false);
        Assert.False(houseSetup.Instance.callCorneredCheck(0, 1));
    }
}
