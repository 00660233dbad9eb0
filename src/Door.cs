/*
 * Hides the parent object when a Door-tagged collider leaves this trigger.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    void OnTriggerExit2D(Collider2D collision) {
        if(collision.CompareTag("Door")){
            transform.parent.gameObject.SetActive(false);
        }    
    }
}
