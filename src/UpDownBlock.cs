/*
 * Moves the block up and down along its own up axis through its Rigidbody2D. It turns around when
 * its world y reaches maxY or drops to minY.
 */
using UnityEngine;

public class UpDownBlock : MonoBehaviour {
    private Rigidbody2D rb2d;
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private float speed = 0.1f;
    [SerializeField]
    private int moveDirection;
    [SerializeField]
    private float minY = -1.3f;
    [SerializeField]
    private float maxY = 3.1f;

    // Use this for initialization
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        // This replaces any inspector value, so motion always begins toward +up.
        moveDirection = 1;
    }

    void FixedUpdate()
    {

        // The limits are checked against world y while the motion follows transform.up, so a
        // rotated block still reverses by y alone.
        if (transform.position.y >= maxY)
            moveDirection = -1;

        else if (transform.position.y <= minY)
            moveDirection = 1;

        Vector2 moveDir = new Vector2(transform.up.x, transform.up.y);
        // The offset per physics step is fixedDeltaTime × speed × direction. With a 0.02 s step
        // and speed 0.1 that is 0.002 units.
        rb2d.MovePosition(rb2d.position + moveDir * Time.fixedDeltaTime * speed * moveDirection);
    }
}
