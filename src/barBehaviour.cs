/*
 * Scales its second child's width to the ghost's energy each frame, from 0 to 1.
 */
using UnityEngine;

public class barBehaviour : MonoBehaviour
{

    Transform bar;

    void Start()
    {
        bar = transform.GetChild(1);
    }

    void Update()
    {
        bar.localScale = Vector3.up + Vector3.right*ghostBehaviour.Instance.Energy;
    }
}
