using UnityEngine;
using TMPro;

public class SetGMCandelabro : MonoBehaviour
{
    public bool imCandelabroOne;
    // Start is called before the first frame update
    void Start()
    {
        // GameManager.instance must already exist when this Start runs.
        if (imCandelabroOne)
            GameManager.instance.Vela1 = GetComponent<SpriteRenderer>();
        else
            GameManager.instance.Vela2 = GetComponent<SpriteRenderer>();
    }

}
