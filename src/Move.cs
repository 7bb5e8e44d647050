/*
 * Pushes the Rigidbody2D by the player's axis input each physics step.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public float speed;
    private Rigidbody2D rb2d;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        float hMove = Input.GetAxis("Horizontal");
        float vMove = Input.GetAxis("Vertical");

        // Normalizing keeps diagonal input from pushing harder: for example, (1, 1) becomes about
        // (0.707, 0.707).
        Vector2 movement = new Vector2(hMove, vMove).normalized;

        rb2d.AddForce(movement * speed);
    }
}
