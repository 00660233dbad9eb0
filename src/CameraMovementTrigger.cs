/*
 * Moves the parent camera one fixed step in this trigger's direction when a Player-tagged collider
 * enters it, tweening with DOTween. Each trigger reads and advances the shared target
 * GameManager.FuturePosition rather than the camera's live position, so steps taken mid-animation
 * stack up on the planned destination.
 */
using DG.Tweening;
using UnityEngine;

public class CameraMovementTrigger : MonoBehaviour
{
    Transform cam;
    GameManager GM;
    public WhichTrigger whichTrigger = WhichTrigger.UpTrigger;
    void Start()
    {
        // The half-second delay gives GameManager.Start time to set GameManager.instance before it
        // is read here.
        Invoke("FillVariables", 0.5f);
    }
    public void FillVariables()
    {
        // The trigger must be a child of the camera it moves.
        cam = transform.parent;
        GM = GameManager.instance;
        GM.FuturePosition = cam.position;
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("Player")){
            GM.closed = 0;
            MoveCamera();
        }    
    }

    void MoveCamera()
    {
        // Example with CamMoveAmount 10 and FuturePosition (0,0): an UpTrigger tweens to (0,10)
        // and stores (0,10); a RightTrigger hit before that tween ends then goes to (10,10). The z
        // component always stays the camera's current z.
        switch(whichTrigger){
            case WhichTrigger.DownTrigger:
                cam.transform.DOMove(new Vector3(GM.FuturePosition.x, GM.FuturePosition.y - GM.CamMoveAmount , cam.transform.position.z), GM.CamAnimationDuration);
                GM.FuturePosition = new Vector3(GM.FuturePosition.x, GM.FuturePosition.y  - GM.CamMoveAmount, cam.transform.position.z);
            break;
            case WhichTrigger.UpTrigger:
                 cam.transform.DOMove(new Vector3(GM.FuturePosition.x , GM.FuturePosition.y + GM.CamMoveAmount, cam.transform.position.z ), GM.CamAnimationDuration);
                GM.FuturePosition = new Vector3(GM.FuturePosition.x, GM.FuturePosition.y + GM.CamMoveAmount, cam.transform.position.z);
            break;
            case WhichTrigger.RightTrigger:
                cam.transform.DOMove(new Vector3(GM.FuturePosition.x + GM.CamMoveAmount, GM.FuturePosition.y , cam.transform.position.z), GM.CamAnimationDuration);
                GM.FuturePosition = new Vector3(GM.FuturePosition.x + GM.CamMoveAmount, GM.FuturePosition.y , cam.transform.position.z);
            break;
            case WhichTrigger.LeftTrigger:
                cam.transform.DOMove(new Vector3(GM.FuturePosition.x - GM.CamMoveAmount, GM.FuturePosition.y , cam.transform.position.z), GM.CamAnimationDuration);
                GM.FuturePosition = new Vector3(GM.FuturePosition.x - GM.CamMoveAmount, GM.FuturePosition.y , cam.transform.position.z);
            break;
        }
    }
    public enum WhichTrigger{
        UpTrigger,
        DownTrigger,
        RightTrigger,
        LeftTrigger

    }
}
