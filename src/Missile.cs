/*
 * Moves this object along its local right axis each physics step through its Rigidbody2D, and
 * destroys it 0.7 seconds after Start.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
	public float speed = 1f;
	
	private SpriteRenderer spriteRenderer;
	private Rigidbody2D rb2d;
	private BoxCollider2D missileCollider;

	private void Start()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		rb2d = GetComponent<Rigidbody2D>();
		missileCollider = GetComponent<BoxCollider2D>();

		Destroy(gameObject, 0.70f);

	}

	private void FixedUpdate()
	{
		Vector2 direction = new Vector2(transform.right.x, transform.right.y);
		// Scaling by fixedDeltaTime makes speed a distance per second.
		rb2d.MovePosition(rb2d.position + direction * Time.fixedDeltaTime * speed);
	}

}
