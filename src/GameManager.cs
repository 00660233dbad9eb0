/*
 * Holds the shared game settings and state that other scripts reach through the static instance,
 * and drives the two candle icons and the win scene.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, not Awake, so code in other scripts that reads it must run after that.
    /// </summary>
    public static GameManager instance;
    public float CamMoveAmount;
    public float CamAnimationDuration;
    /// <summary>
    /// The camera's planned position after all queued camera steps, advanced by each camera
    /// trigger.
    /// </summary>
    [HideInInspector]
    public Vector3 FuturePosition;
    public GameObject Candelabro;
    public List<Chest> chests;
    public GameObject chestPrefab;
    public GameObject[] decorations;
    [Header("                                  Empty <----------> Prop")]
    [Range(0,100)]
    public int emptyOrProp;
    [Header("                             Decoration <---------> Chest")]
    [Range(0,100)]
    public int decorationOrChest;
    public int ChestsWithKey;
    public int velas = 0;
    public int lighters = 0;
    public Sprite VelaApagada;
    public Sprite VelaPrendida;
    public SpriteRenderer Vela1;
    public SpriteRenderer Vela2;
    public bool Vela1In = false;
    public bool Vela2In  = false;
    public int closed = 0;

    public void Win()
    {
        Vela1.sprite = VelaPrendida;        
        Vela2.sprite = VelaPrendida;
        Invoke("LoadWin",0.1f);
    }
    void LoadWin(){
        SceneManager.LoadScene("WinHuman");
    }

    public void  AddVela()
    {
        instance.velas++;
        if(!Vela1In){
            Vela1.sprite = VelaApagada;
            Vela1In = true;
        }else if(!Vela2In){
            Vela2.sprite= VelaApagada;
            Vela2In = true;
        }       
    }

    void Start()
    {
        instance = this;
    }

}
