/*
 * Turns the Interact button into context actions while the player stands inside triggers tagged
 * Door, Chest or Chandelier, and tracks the keys, candles and lighter being carried. Trigger enter
 * and exit set flags and remember the nearby door or chest, and Update reads those flags. A single
 * press either loots or drops an item at an opened chest. Holding the button fills the shared
 * Meter over several frames to open a chest, place a candle or light the chandelier, and each of
 * these finishes by calling Chest or GameManager.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class playerBehaviour : MonoBehaviour
{
    public int keys;
    public int velas;
    public bool hasLighter;

    /// <summary>
    /// Starts at 0, holding nothing; with maxItems 1 the player carries one item at a time, since
    /// LootChest only runs below maxItems.
    /// </summary>
    public int items = 0;
    public int maxItems = 1;
    private bool OnDoor;
    /// <summary>
    /// Shared by opening chests, placing candles and lighting; OnTriggerExit2D resets it when
    /// leaving a chest or the chandelier.
    /// </summary>
    private float Meter;
    private GameObject NearDoor;
    private GameObject NearChest;
    /// <summary>
    /// Every Door trigger currently overlapped, so OpenDoor can hide overlapping door objects
    /// together.
    /// </summary>
    private List<GameObject> NearDoors = new List<GameObject>();
    public GameObject MeterBar;
    public GameObject MeterOverlay;
    private bool OnChest;
    /// <summary>
    /// When true, a press takes the chest's content. It is set once a chest opens or after an item
    /// is dropped into it.
    /// </summary>
    public bool PressEToLootChest;
    private bool OnChandelier;

    public TextMeshProUGUI ItemsAmount;

    /// <summary>
    /// When true, a press puts the carried item into an empty, opened chest.
    /// </summary>
    public bool PressEToDropItem;

    private void Update()
    {

        ItemsAmount.text = items.ToString();

        // GetButtonDown fires once per press. The loot check comes first, so if both flags are
        // set, only LootChest runs.
        if(Input.GetButtonDown("Interact"))
        {
            if (PressEToLootChest)
            {
                LootChest();
            }
            else if (PressEToDropItem)
            {
                DropItem();
            }
        }


        // Runs on every frame the button is held, but only while neither press flag is set.
        // LootChest and DropItem each set the other flag, so the same press does not also start a
        // hold action.
        if (Input.GetButton("Interact") && !PressEToLootChest && !PressEToDropItem)
        {
            // A door takes precedence over a chest and the chandelier, and it opens in a single
            // frame with no meter.
            if (OnDoor && keys > 0)
            {
                keys--;
                items--;
                OpenDoor();
                OnDoor = false;
            }
            else if (OnChest)
            {
                OpenChest(NearChest);
            }
            else if (OnChandelier)
            {
                // The chandelier takes two candles. Below two, holding places one of the player's
                // candles; at two, a carried lighter starts the lighting.
                if(GameManager.instance.velas < 2 && velas > 0)
                {
                    AddVela();
                }
                else if (hasLighter && GameManager.instance.velas == 2)
                {
                    Lighter();
                }
            }
        }
    }

    private void Lighter()
    {
        if (Meter < 1)
        {
            MeterOverlay.SetActive(true);
            MeterBar.SetActive(true);

            // Meter advances by deltaTime / 2, so about two seconds of holding fills it from 0 to
            // 1. The bar's x-scale mirrors Meter.
            Meter += Time.deltaTime / 2;

            MeterBar.transform.localScale = new Vector2(Meter, MeterBar.transform.localScale.y);
        }
        else
        {
            MeterOverlay.SetActive(false);
            MeterBar.SetActive(false);
            GameManager.instance.Win();
        }
    }

    /// <summary>
    /// Fills at the same rate as Lighter. When full, Meter returns to 0, so each candle needs a
    /// fresh fill, and the carried candle moves into GameManager's count.
    /// </summary>
    private void AddVela()
    {
        if (Meter < 1)
        {
            MeterOverlay.SetActive(true);
            MeterBar.SetActive(true);

            Meter += Time.deltaTime / 2;

            MeterBar.transform.localScale = new Vector2(Meter, MeterBar.transform.localScale.y);
        }
        else
        {
            PressEToLootChest = false;
            OnChest = false;

            MeterOverlay.SetActive(false);
            MeterBar.SetActive(false);
            Meter = 0;
            items --;
            velas--;
            MeterOverlay.SetActive(false);
            MeterBar.SetActive(false);
            GameManager.instance.AddVela();
        }
    }


    /// <summary>
    /// Hides the remembered door and every door in NearDoors, then empties the list.
    /// </summary>
    private void OpenDoor()
    {
        NearDoor.gameObject.SetActive(false);
        foreach(GameObject obj in NearDoors)
        {
            Debug.LogError("done w " + obj);
            obj.SetActive(false);
        }
        NearDoors.Clear();
    }
    /// <summary>
    /// NearChest must be set before this runs, because the component is read ahead of the early
    /// return. Nothing happens when nothing is carried. Otherwise one item is given up, choosing
    /// the lighter first, then a candle, then a key. It is stored in the chest, which is marked
    /// unlooted and reopened so the item can be taken back.
    /// </summary>
    private void DropItem()
    {
        Chest NearChestComp = NearChest.GetComponent<Chest>();
        if (!hasLighter && velas <= 0 && keys <= 0)
        {
            return;
        }
        items--;

        if (hasLighter==true)
        {
            hasLighter = false;
            NearChestComp.hasLighter = true;

            NearChestComp.looted = false;
            NearChestComp.Open();
        }
        else if (velas > 0)
        {
            velas--;
            NearChestComp.hasVela = true;

            NearChestComp.looted = false;
            NearChestComp.Open();
        }
        else
        {
            keys--;
            NearChestComp.hasKey = true;

            NearChestComp.looted = false;
            NearChestComp.Open();
        }

        NearChestComp.looted = false;

        // The chest holds an item again, so the next press takes it rather than dropping.
        PressEToLootChest = true;
        PressEToDropItem = false;

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Door"))
        {
            OnDoor = true;
            NearDoor = collision.gameObject;
            NearDoors.Add(collision.gameObject);
            return;
        }


        // For an opened chest: with room to carry and an unlooted chest that has content, a press
        // loots. Otherwise (bag full or chest looted), an empty chest lets a press drop. An
        // unopened chest only sets OnChest, so holding the button opens it.
        if (collision.CompareTag("Chest"))
        {
            OnChest = true;
            Chest chestComponent = collision.GetComponent<Chest>();
            NearChest = collision.gameObject;
            if (chestComponent.opened)
            {
                if (items < maxItems && !chestComponent.looted)
                {
                    if (chestComponent.hasKey || chestComponent.hasVela || chestComponent.hasLighter)
                    {
                        PressEToLootChest = true;
                    }
                }
                else if (!chestComponent.hasKey && !chestComponent.hasVela && !chestComponent.hasLighter)
                {
                    PressEToDropItem = true;
                }
            }
        }

        if (collision.CompareTag("Chandelier"))
        {
            OnChandelier = true;
        }
    }

    /// <summary>
    /// Ignores looted chests. Holding fills Meter at 1.25 per second, so opening takes about 0.8
    /// seconds. A chest already opened skips the fill and goes straight to Open and the loot
    /// prompt.
    /// </summary>
    private void OpenChest(GameObject chest)
    {
        if (NearChest.GetComponent<Chest>().looted==false)
        {
            if (Meter < 1 && !NearChest.GetComponent<Chest>().opened)
            {
                MeterOverlay.SetActive(true);
                MeterBar.SetActive(true);

                Meter += Time.deltaTime * 1.25f;

                MeterBar.transform.localScale = new Vector2(Meter, MeterBar.transform.localScale.y);
            }
            else
            {
                MeterOverlay.SetActive(false);
                MeterBar.SetActive(false);
                NearChest.GetComponent<Chest>().Open();
                PressEToLootChest = true;
            }
        }

    }

    /// <summary>
    /// With room to carry, takes one item, preferring a key over a candle over the lighter. It
    /// counts the item in items, clears that slot and switches the press to drop mode.
    /// </summary>
    private void LootChest()
    {
        Chest NearChestComp = NearChest.GetComponent<Chest>();
        if (items < maxItems && !NearChestComp.looted)
        {
            if (NearChestComp.hasKey || NearChestComp.hasVela || NearChestComp.hasLighter)
            {
                items++;

                if (NearChestComp.hasKey)
                {
                    NearChestComp.hasKey = false;
                    keys++;
                }
                else if (NearChestComp.hasVela)
                {
                    NearChestComp.hasVela = false;
                    velas++;
                }
                else
                {
                    NearChestComp.hasLighter = false;
                    hasLighter = true;
                }
                PressEToLootChest = false;
                NearChestComp.Loot();

  
                    PressEToDropItem = true;

            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving a chest clears both press flags and hides and resets the meter, so a half-filled
        // opening starts over.
        if (collision.CompareTag("Chest"))
        {
            PressEToDropItem = false;
            PressEToLootChest = false;
            OnChest = false;
            MeterOverlay.SetActive(false);
            MeterBar.SetActive(false);
            Meter = 0;
            return;
        }
        // For any trigger that is not a chest, the bar's scale is synced to Meter before the tag
        // checks.
        MeterBar.transform.localScale = new Vector2(Meter, MeterBar.transform.localScale.y);
        if (collision.CompareTag("Door"))
        {
            OnDoor = false;
            NearDoor = null;
            if (NearDoors.Contains(collision.gameObject))
            {
                NearDoors.Remove(collision.gameObject);
            }
            return;
        }

        // Leaving the chandelier resets Meter, so partial candle or lighting progress is lost.
        if (collision.CompareTag("Chandelier"))
        {
            OnChandelier = false;
            MeterOverlay.SetActive(false);
            MeterBar.SetActive(false);
            Meter = 0;
            return;
        }

       
    }

}
