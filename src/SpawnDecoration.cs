/*
 * Decides once, when it starts, whether this spot gets a prop, then spawns a chest or a random
 * decoration, using GameManager's odds and prefabs.
 */
using UnityEngine;
using TMPro;

public class SpawnDecoration : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Integer Range excludes the maximum, so the roll is 0 to 100 inclusive: emptyOrProp 100
        // always spawns, 0 spawns only on a roll of 0.
        float randomDecorationOrNot = Random.Range(0, 101);
        if (randomDecorationOrNot <= GameManager.instance.emptyOrProp)
        {
            //Elegir decoracion aleatoria
            //Instanciarla
            float randomDecoration = Random.Range(0, 101);

            // Rolls 0 to decorationOrChest give a chest.
            if (randomDecoration <= GameManager.instance.decorationOrChest)
            {
                GameObject chest = Instantiate(GameManager.instance.chestPrefab, transform.position, Quaternion.identity);
                GameManager.instance.chests.Add(chest.GetComponent<Chest>());
            }
            else
            {
                // The exclusive upper bound makes every decorations index reachable.
                Instantiate(GameManager.instance.decorations[Random.Range(0, GameManager.instance.decorations.Length)], transform.position, Quaternion.identity);
            }
        }
    }

}
