/*
 * Controls the ghost, a cursor that steps between rooms of houseSetup's grid while spending energy
 * that recharges over time. Steps, showing the radar dot, dropping a bomb and closing a wall each
 * cost energy through takeEnergy or checkEnergy, and a failed check flashes the warning image.
 * Closing a wall updates both the current room and its neighbour, and touching the player adds to
 * loseManager's reducing count.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ghostBehaviour : MonoBehaviour
{
#region singleton
    public static ghostBehaviour instance = null;
    public static ghostBehaviour Instance {get{return instance;}}
#endregion

    public GameObject ghostBomb;
    /// <summary>
    /// Grid width and height in rooms, copied from houseSetup in LateStart; they stay 0 until then.
    /// </summary>
    int w,h;

    MeshRenderer radarDot;
    public Image warning;
    bool canMove = true;
    /// <summary>
    /// Kept between 0 and 1; with a recharge speed of 0.2 it refills from empty in 5 seconds.
    /// </summary>
    float energy = 0.333f;
    public float rechargeSpeed = 0.2f;

    /// <summary>
    /// Cost of closing one wall; from the starting 0.333 it takes about 1.6 seconds of recharge to
    /// afford.
    /// </summary>
    float enerpuertas = 0.66f;
    
    public float Energy { get { return energy; } }
    
    void Start()
    {
        if(!ghostBomb){
            Debug.LogError("No hay ghost bomb");
            Debug.Break();
        }
        instance = this;
        StartCoroutine(LateStart(0.25f));
        
        radarDot = gameObject.GetComponent<MeshRenderer>();
        Invoke("HideDude", 2);
    }
    IEnumerator LateStart(float waitTime)
     {
         // The wait lets houseSetup.Start set Instance and build the rooms before the sizes are
         // read.
         yield return new WaitForSeconds(waitTime);
         h = houseSetup.Instance.roomHeight;
         w = houseSetup.Instance.roomWidth;
         // Rooms sit at x = column, y = -row, so this is the bottom-right room; with w 5 and h 4
         // it is (4,-3).
         transform.position = new Vector2(w-1,-(h-1));
     }

    void ShowDude(){
        radarDot.enabled = true;
        // Cancelling first makes a repeated press restart the two-second window instead of hiding
        // early.
        CancelInvoke("HideDude");
        Invoke("HideDude", 2f);
    }
    void HideDude(){
        radarDot.enabled = false;
    }
    void ShowWaning(){
        warning.enabled = true;
        CancelInvoke("HideWarning");
        Invoke("HideWarning", 1);
    }
    void HideWarning(){
        warning.enabled = false;
    }

    void Update()
    {
        energy = Mathf.Clamp(energy+Time.deltaTime*rechargeSpeed,0f,1f);
        // Axis input stays held across frames, so canMove allows one step per push; it is set back
        // to true only on a frame where no movement branch is entered, including when the held
        // direction points past the grid edge.
        if((Input.GetKeyDown("up") || Input.GetAxisRaw("VerticalPro") > 0.01f) && transform.position.y < 0){
            if(canMove && takeEnergy(0.2f)){
                transform.position += Vector3.up;
                canMove = false;
            }
        }else if((Input.GetKeyDown("down") || Input.GetAxisRaw("VerticalPro") < -0.01f) && transform.position.y > -(h-1)){
            if(canMove && takeEnergy(0.2f)){
                transform.position -= Vector3.up;
                canMove = false;
            }
        }else if((Input.GetKeyDown("right") || Input.GetAxisRaw("HorizontalPro") > 0.01f) && transform.position.x < w-1){
            if(canMove && takeEnergy(0.2f)){
                transform.position += Vector3.right;
                canMove = false;
            }
        }else if((Input.GetKeyDown("left") || Input.GetAxisRaw("HorizontalPro") < -0.01f) && transform.position.x >0){
            if(canMove && takeEnergy(0.2f)){
                transform.position -= Vector3.right;
                canMove = false;
            }
        }else{
            canMove = true;
        }
        // Costs: a step 0.2, the radar dot 0.166, a bomb 0.333.
        if(Input.GetButtonDown("Show") && takeEnergy(0.166f))
        {
            ShowDude();
        }
        if(Input.GetButtonDown("Bomb") && takeEnergy(0.333f)){
            Instantiate(ghostBomb, transform.position, Quaternion.identity);
        }        
        // Energy is only checked first and deducted just when the set call returns true. Rows grow
        // downward (row = -y), so the north neighbour is row-1.
        if(Input.GetButtonDown("WallNorth") && checkEnergy(enerpuertas)){
            int column = (int)transform.position.x;
            int row = -(int)transform.position.y;
            if(houseSetup.Instance.rooms[row][column].SetNorthWall(true)){
                energy-= enerpuertas;
                houseSetup.Instance.rooms[row-1][column].SetSouthWall(true);
            }
        }
         if(Input.GetButtonDown("WallSouth") && checkEnergy(enerpuertas)){
            int column = (int)transform.position.x;
            int row = -(int)transform.position.y;
            if(houseSetup.Instance.rooms[row][column].SetSouthWall(true)){
                energy-= enerpuertas;
                houseSetup.Instance.rooms[row+1][column].SetNorthWall(true);
            }
        }
         if(Input.GetButtonDown("WallWest") && checkEnergy(enerpuertas)){
            int column = (int)transform.position.x;
            int row = -(int)transform.position.y;
            if(houseSetup.Instance.rooms[row][column].SetWestWall(true)){
                houseSetup.Instance.rooms[row][column-1].SetEastWall(true);
                energy-= enerpuertas;
            }
        }
         if(Input.GetButtonDown("WallEast") && checkEnergy(enerpuertas)){
            int column = (int)transform.position.x;
            int row = -(int)transform.position.y;
            if(houseSetup.Instance.rooms[row][column].SetEastWall(true)){
                houseSetup.Instance.rooms[row][column+1].SetWestWall(true);
                energy-= enerpuertas;
            }
        }
    }

    /// <summary>
    /// Deducts only when the full amount is available; otherwise nothing is taken and the warning
    /// flashes.
    /// </summary>
    public bool takeEnergy (float e){
        if(energy>=e){
            energy -= e;
            return true;
        }else{
            ShowWaning();
            return false;
        }
    }
    /// <summary>
    /// Same test as takeEnergy without deducting, for actions that may still fail afterwards.
    /// </summary>
    public bool checkEnergy(float e){
        if(energy>=e){
            return true;
        }else{
            ShowWaning();
            return false;
        }
    }
    public void OnTriggerEnter2D(Collider2D collision){
        if(collision.CompareTag("Player")){
            loseManager.Instance.SetReducing(true);
        }
    }
    public void OnTriggerExit2D(Collider2D collision){
        if(collision.CompareTag("Player")){
            loseManager.Instance.SetReducing(false);
        }
    }
}
