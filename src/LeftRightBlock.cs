/*
 * Moves the block back and forth along its own right axis through its Rigidbody2D. It turns around
 * when its world x reaches maxX or falls to minX.
 */
using UnityEngine;

public class LeftRightBlock : MonoBehaviour {
    private Rigidbody2D rb2d;
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private float speed = 0.1f;
    [SerializeField]
    private int moveDirection;
    [SerializeField]
    private float minX = -1.3f;
    [SerializeField]
    private float maxX = 3.1f;

    // Use this for initialization
    void Start () {
        rb2d = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        // This overwrites any inspector value, so the block always starts by moving toward +right.
        moveDirection = 1;
    }
	
	void FixedUpdate () {

        // Bounds are tested against world x while the motion follows transform.right, so a rotated
        // block still reverses by x alone.
        if (transform.position.x >= maxX)
            moveDirection = -1;

        else if (transform.position.x <= minX)
            moveDirection = 1;

        Vector2 moveDir = new Vector2(transform.right.x, transform.right.y);
        // The offset per physics step is fixedDeltaTime × speed × direction. With a 0.02 s step
        // and speed 0.1 that is 0.002 units.
        rb2d.MovePosition(rb2d.position + moveDir * Time.fixedDeltaTime * speed * moveDirection);
    }
}
