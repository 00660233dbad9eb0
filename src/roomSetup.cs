using UnityEngine;
using DG.Tweening;

/// <summary>
/// Builds one room. wallStates holds North, South, West and East in that order: 0 is a wall, 1 a
/// door, 2 an opening.
/// </summary>
public class roomSetup : MonoBehaviour
{
  GameObject North, South, West, East;
  GameObject NorthWall, SouthWall, WestWall, EastWall;
  public int[] wallStates;
  public Vector2 pos = Vector2.zero;

  /// <summary>
  /// A value of -1 picks that side at random. Any other value is applied as given, so the side can
  /// match the neighbour it joins.
  /// </summary>
  public void BuildRoom(int N, int S, int W, int E)
  {
    wallStates = new int[4];
    North = transform.GetChild(0).gameObject;
    South = transform.GetChild(1).gameObject;
    West = transform.GetChild(2).gameObject;
    East = transform.GetChild(3).gameObject;

    Transform doors = transform.Find("puertas");

    NorthWall = doors.GetChild(0).gameObject;
    SouthWall = doors.GetChild(1).gameObject;
    EastWall = doors.GetChild(3).gameObject;
    WestWall = doors.GetChild(2).gameObject;

    if (N == -1) {wallStates[0] = SetConnection(North);}
    else {wallStates[0] = N; TellConnection(North, N);}

    if (S == -1) {wallStates[1] = SetConnection(South);}
    else {wallStates[1] = S; TellConnection(South, S);}

    if (W == -1) {wallStates[2] = SetConnection(West);}
    else {wallStates[2] = W; TellConnection(West, W);}
    
    if (E == -1) {wallStates[3] = SetConnection(East);}
    else {wallStates[3] = E; TellConnection(East, E);}

    // If all four sides are the same kind, for example four walls, the south side is forced to be
    // a door, with its frame shown again if it was an opening.
    if (wallStates[0] == wallStates[1] && 
        wallStates[0] == wallStates[2] && 
        wallStates[0] == wallStates[3]) 
    {
      wallStates[1] = 1;
      South.transform.GetChild(0).gameObject.SetActive(false);
      South.transform.GetChild(1).gameObject.SetActive(true);
    }
  }

  int SetConnection(GameObject Wall)
  {
    int chanceWall = 2;
    int chanceDoor = 4;
    int chanceOpen = 6;

    // With weights 2, 4 and 6 out of 12, a roll of 0-1 gives a wall, 2-5 a door and 6-11 an
    // opening.
    int randomPick = Random.Range(0, chanceWall + chanceDoor + chanceOpen);

    if (randomPick < chanceWall)
    {
      return 0;
    }
    else
    {
      // Child 0 is hidden for both a door and an opening. Child 1 is hidden only for an opening.
      Wall.transform.GetChild(0).gameObject.SetActive(false);
      if (randomPick >= chanceWall + chanceDoor)
      {
        Wall.transform.GetChild(1).gameObject.SetActive(false);
        return 2;
      }
      else
      {
        return 1;
      }
    }
  }

  /// <summary>
  /// Applies an already chosen state using the same child layout as SetConnection, without a random
  /// draw.
  /// </summary>
  void TellConnection(GameObject Wall, int wallNum)
  {
    //wallNum == 0 -> deja la pared
    //wallNum == 1 -> deja la pared y la puerta
    //wallNum == 2 -> deja el hueco

    if (wallNum > 2) {Debug.LogError("ERROR, MANDA MAL EL WALLNUM");}

    if (wallNum == 0) 
    {
      return;
    }
    else
    {
      Wall.transform.GetChild(0).gameObject.SetActive(false);
      if (wallNum == 2)
      {
        Wall.transform.GetChild(1).gameObject.SetActive(false);
      }
    }

  }

  /// <summary>
  /// ind must be 0-3. The neighbour it reaches must exist in rooms, because the lookup has no
  /// bounds check.
  /// </summary>
  public void SetWallByIndex(int ind, bool b)
  {
    if (ind == 0) //Way is North, check the room to the south
    {
      SetNorthWall(b);
      houseSetup.Instance.rooms[(int)pos.x - 1][(int)pos.y].SetSouthWall(true);
    }
    else if (ind == 1) //Way is South, check the room to the north
    {
      SetSouthWall(b);
      houseSetup.Instance.rooms[(int)pos.x + 1][(int)pos.y].SetNorthWall(true);
    }
    else if (ind == 2) //Way is West, check the room to the east
    {
      SetEastWall(b);
      houseSetup.Instance.rooms[(int)pos.x][(int)pos.y + 1].SetWestWall(true);
    }
    else if (ind == 3) //Way is East, check the room to the west
    {
      SetWestWall(b);
      houseSetup.Instance.rooms[(int)pos.x][(int)pos.y - 1].SetEastWall(true);
    }
  }

  /// <summary>
  /// Only a door side (state 1) is changed. Any other side returns false and is left untouched.
  /// </summary>
  public bool SetNorthWall(bool b)
  {
    if (wallStates[0] == 1) {NorthWall.SetActive(b); return true;}
    else {return false;}
  }

  public bool SetSouthWall(bool b)
  {
    if (wallStates[1] == 1) {SouthWall.SetActive(b); return true;}
    else {return false;}
  }
  public bool SetEastWall(bool b)
  {
    if (wallStates[3] == 1) {EastWall.SetActive(b); return true;}
    else {return false;}
  }
  public bool SetWestWall(bool b)
  {
    if (wallStates[2] == 1) {WestWall.SetActive(b); return true;}
    else {return false;}
  }

  /// <summary>
  /// Returns false at the first door side whose door object is hidden. Opening sides hand the check
  /// on through callCorneredCheck, and a false from the room behind them is returned too.
  /// </summary>
  public bool CheckCornered()
  {
    Debug.LogError($"did a check on {pos}");
    if (wallStates[0] == 2)
    {
      Debug.LogError("N open");
      if (!houseSetup.Instance.callCorneredCheck((int)pos.x - 1, (int)pos.y)) {return false;}
    }
    else if (wallStates[0] == 1 && !NorthWall.activeSelf)
    {
      Debug.LogError("N puerta abierta");
      return false;
    }

    if (wallStates[1] == 2)
    {
      Debug.LogError("S open");
      if (!houseSetup.Instance.callCorneredCheck((int)pos.x + 1, (int)pos.y)) {return false;}
    }
    else if (wallStates[1] == 1 && !SouthWall.activeSelf)
    {
      Debug.LogError("S puerta abierta");
      return false;
    }

    if (wallStates[2] == 2)
    {
      Debug.LogError("W open");
      if (!houseSetup.Instance.callCorneredCheck((int)pos.x, (int)pos.y - 1)) {return false;}
    }
    else if (wallStates[2] == 1 && !WestWall.activeSelf)
    {
      Debug.LogError("W puerta abierta");
      return false;
    }

    if (wallStates[3] == 2)
    {
      Debug.LogError("E open");
      if (!houseSetup.Instance.callCorneredCheck((int)pos.x, (int)pos.y + 1)) {return false;}
    }
    else if (wallStates[3] == 1 && !EastWall.activeSelf)
    {
      Debug.LogError("E puerta abierta");
      return false;
    }

    return true;
  }

}
