/*
 * Builds the house as a grid of room prefabs, keeps them in rooms, and a moment later hands out
 * items among the chests listed in GameManager. Each new room is built from the wall states of the
 * rooms above and to its left, with outer borders passed as 0. callCorneredCheck lets room checks
 * share one visited list across nested calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class houseSetup : MonoBehaviour
{
#region singleton
    public static houseSetup instance = null;
    public static houseSetup Instance {get{return instance;}} 
#endregion

    /// <summary>
    /// Indexed [row][column]; row ii is placed at y = -ii and column jj at x = jj.
    /// </summary>
    public roomSetup[][] rooms;
    public GameObject room;
    [Range(0,20)]
    [SerializeField]
    public int roomWidth ;
    [Range(0,20)]
    [SerializeField]
    public int roomHeight ;

    public Transform minimapCam;

    void Start()
    {
        instance = this;
        if(minimapCam){
            // Centres the minimap on the grid: width 5 and height 4 give (2, -1.5, -10).
            minimapCam.position = new Vector3((roomWidth-1)/2.0f,-(roomHeight-1)/2.0f,-10);
        }
        BuildHouse();
        Invoke("SetFirstRadarBlock", 0.2f);
    }

    public void BuildHouse(){
        rooms = new roomSetup[roomHeight][];
        for(int ii = 0; ii < roomHeight; ii++){
            rooms[ii] = new roomSetup[roomWidth];
            for(int jj = 0; jj < roomWidth; jj++){
                var roomInstance = Instantiate(room, new Vector3(jj, -ii, 0), Quaternion.identity,transform);

                int top, bottom;
                int left, right;

                // Inner edges take the value the neighbouring room already holds for the shared
                // wall; outer edges are 0 and edges not yet decided are passed as -1.
                if(ii > 0) top = rooms[ii-1][jj].wallStates[1]; 
                else if (ii == 0) {top = 0;} else {top = -1;}
                
                if(jj > 0) left = rooms[ii][jj-1].wallStates[3];
                else if (jj == 0) {left = 0;} else {left = -1;}
                
                if(ii ==roomHeight-1) {bottom = 0;} else {bottom =-1;}
                if(jj ==roomWidth-1)  {right= 0;}  else {right =-1;}

                if(ii == roomHeight && jj == roomWidth){
                    top = 1;bottom = 1;
                }

                roomInstance.GetComponent<roomSetup>().BuildRoom(top,bottom,left,right);
                rooms[ii][jj] = roomInstance.GetComponent<roomSetup>();
                // pos holds (row, column), the reverse of world x and y.
                roomInstance.GetComponent<roomSetup>().pos = new Vector2(ii,jj);
            }
        }
        Invoke("SetChests", 0.5f);
    }

    void SetFirstRadarBlock(){
        rooms[0][0].transform.GetChild(5).gameObject.GetComponent<SpriteRenderer>().enabled = true;
    }

    void SetChests()
    {
        // Each chosen chest is removed from the list so no chest gets two items; the list needs at
        // least ChestsWithKey + 4 chests, so 10 chests with 3 keys leave 3 after 2 velas, 1
        // lighter and the candelabro.
        for(var i=0;i<GameManager.instance.ChestsWithKey;i++){
            int randomChest = Random.Range(0,GameManager.instance.chests.Count);
            GameManager.instance.chests[randomChest].hasKey = true;
            GameManager.instance.chests.RemoveAt(randomChest);
        }
        for(var i=0;i<2;i++){
            int randomChest = Random.Range(0,GameManager.instance.chests.Count);
            GameManager.instance.chests[randomChest].hasVela = true;
            GameManager.instance.chests.RemoveAt(randomChest);
        }
        int rand = Random.Range(0,GameManager.instance.chests.Count);
        GameManager.instance.chests[rand].hasLighter = true;
        GameManager.instance.chests.RemoveAt(rand);
        rand = Random.Range(0,GameManager.instance.chests.Count);
        Instantiate(GameManager.instance.Candelabro ,GameManager.instance.chests[rand].transform.position, Quaternion.identity);
        Destroy(GameManager.instance.chests[rand].gameObject);
        
    }


    /// <summary>
    /// Takes row first, then column. Within one check each room is looked at once; a room already
    /// looked at counts as cornered.
    /// </summary>
    List<roomSetup> checkedRooms;
    public bool callCorneredCheck(int ii, int jj){
        // A null list marks the outermost call; any call made while the list exists shares it, and
        // only the outermost call clears it.
        bool firstCall = checkedRooms == null;
        if(firstCall) checkedRooms = new List<roomSetup>();
        bool cornered = true;
        if(!checkedRooms.Contains(rooms[ii][jj])){
            checkedRooms.Add(rooms[ii][jj]);
            cornered = rooms[ii][jj].CheckCornered();
        }
        if(firstCall) checkedRooms = null;
        return cornered;
    }

}
