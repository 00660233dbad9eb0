/*
 * Shows this object's sprite only while a Player-tagged collider is inside its trigger.
 */
using UnityEngine;

public class floorDetect : MonoBehaviour
{
    SpriteRenderer sr;

    void Start()
    {
        sr = gameObject.GetComponent<SpriteRenderer>();
        sr.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("Player")){
            // Enter can fire before Start has cached the renderer, so it is fetched here if still
            // missing.
            if(!sr){
                sr= gameObject.GetComponent<SpriteRenderer>();
            }
            sr.enabled = true;
        }
    }
    void OnTriggerExit2D(Collider2D collision){
        if(collision.CompareTag("Player")){
            sr.enabled = false;
        }
    }
}
