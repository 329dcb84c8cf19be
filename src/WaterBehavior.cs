using UnityEngine;

public class WaterBehavior : MonoBehaviour
{
    public float waterBoundary = -5.9f;
    [SerializeField]
   public  float speed = 0.1f;


    public Rigidbody2D rb;

    Vector2 startingPos;
    float startingSpeed;

   private SpriteRenderer spriteRenderer;
    
    // Start is called before the first frame update
    void Start()
    {
         rb = GetComponent<Rigidbody2D>();
        startingPos = rb.position;
        startingSpeed = speed;
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Respawn()
    {
        // Sets the body position directly, skipping interpolation, so the water jumps back at
        // once.
        rb.position = startingPos;
        speed = startingSpeed;
    }

  
    private void FixedUpdate()
    {
        // Rises along its own up axis at a constant rate until stopped.
        Vector2 moveDir = new Vector2(transform.up.x, transform.up.y);
        rb.MovePosition(rb.position + moveDir * Time.fixedDeltaTime * speed);

    }
    private void Update()
    {
        // Once the water reaches the boundary, speed becomes zero until Respawn restores it.
        if (transform.position.y >= waterBoundary) speed = 0;
    }

    
}
