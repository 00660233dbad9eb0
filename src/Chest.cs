/*
 * Shows a randomly chosen chest appearance and swaps its sprite to reveal what the chest holds
 * when opened, falling back to the empty sprite once looted.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InteractableDecoration{
   public Sprite ClosedSprite;
   public Sprite OpenedSprite;
   public Sprite WithKeySprite;
   public Sprite WithVelaSprite;
   public Sprite WithLighterSprite;
}
public class Chest : MonoBehaviour
{
    public bool hasKey = false;
    public bool hasVela = false;
    public bool hasLighter = false;
    public List<InteractableDecoration> ChestTypes;
    public bool opened = false;
    int randomChest;
    SpriteRenderer SR;    
    public bool looted = false;
    void Start()
    {
        SR = GetComponent<SpriteRenderer>();
        // ChestTypes must hold at least one entry; the chosen index is kept so every later sprite
        // comes from the same appearance.
        randomChest = Random.Range(0,ChestTypes.Count);
        SR.sprite = ChestTypes[randomChest].ClosedSprite;
    }
    public void Open(){
        opened = true;
        
        // Contents are shown in priority order key, vela, lighter; a key chest shows empty after
        // Loot, and a chest with none of the three is marked looted at once.
        if(hasKey && !looted){
            SR.sprite = ChestTypes[randomChest].WithKeySprite;
        }else if(hasVela){
            SR.sprite = ChestTypes[randomChest].WithVelaSprite;
        }else if(hasLighter){
            SR.sprite = ChestTypes[randomChest].WithLighterSprite;
        }else{
            looted = true;
            SR.sprite = ChestTypes[randomChest].OpenedSprite;
            
        }
    }
    public void Loot(){
        looted = true;
        SR.sprite = ChestTypes[randomChest].OpenedSprite;
    }
}
