/*
 * Adds to loseManager's reducing count while a Player-tagged collider is inside this trigger,
 * removing it again on exit.
 */
using UnityEngine;

public class doppelBehaviour : MonoBehaviour
{
    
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
