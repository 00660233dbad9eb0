/*
 * Fades a child sprite's alpha while the reducing count is above zero and reloads the game scene
 * through sceneLoader once alpha drops below zero; otherwise alpha recovers.
 */
using UnityEngine;

public class loseManager : MonoBehaviour
{
    public static loseManager instance;
    public static loseManager Instance {get{return instance;}}

    SpriteRenderer sr;
    float darkness;
    Color c;
    int reduce;
    float a = 1;

    public float speed = 1;
    void Start()
    {
        instance = this;
        sr = transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        c = sr.color;
        c.a = 0.9f;
        sr.color = c;
    }

    void Update()
    {
        if(reduce>0){
            a -= Time.deltaTime*speed;
            if(a<0){
                gameObject.GetComponent<sceneLoader>().loadGame();
            }
        }else{
            a = Mathf.Clamp(a+Time.deltaTime*speed*0.66f,0,1);
        }
        c.a = a;
        sr.color = c;
    }

    public void SetReducing(bool b){
        // A counter, so overlapping sources each need a matching false call.
        reduce += (b)?1:-1;
    }
}
