/*
 * Reads the raw movement axes every frame and sets the Rigidbody2D velocity, ramping up from zero
 * to full speed while input is held. The same axes are passed to the Animator on the first child.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]

public class PlayerMov : MonoBehaviour
{
    public float speed;
    public float acceleration = 2f;
    /// <summary>
    /// Ramp factor kept in 0..1. With acceleration 2 it reaches 1 after 0.5 seconds of held input,
    /// and any frame without input resets it to 0.
    /// </summary>
    private float accelerationAux;
    private Rigidbody2D rb;
    private Animator anim; 

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = transform.GetChild(0).gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        float x, y;

        x = Input.GetAxisRaw("Horizontal");
        y = Input.GetAxisRaw("Vertical");

        if (x != 0 || y != 0)
        {
            Move(x, y);
        }
        else
        {
            rb.velocity = Vector2.zero;
            accelerationAux = 0;
        }

        anim.SetFloat("yAxis", y);
        anim.SetFloat("xAxis", x);

    }

    void Move(float x, float y)
    {
        if (accelerationAux >= 1)
        {
            accelerationAux = 1;
        }
        else
        {
            accelerationAux = Mathf.Clamp(accelerationAux + Time.deltaTime * acceleration, 0, 1);
        }

        rb.velocity = new Vector2(speed * accelerationAux * x, speed * accelerationAux * y);

    }



}
