/*
 * Controls the player. Update reads horizontal input, flips the sprite and stores jump presses.
 * FixedUpdate sets the velocity, fires a stored jump only while grounded, then refreshes the
 * grounded state with two downward raycasts from the collider's bottom corners. Touching an
 * Obstacle-layer or Enemy-tagged collider sets isDead, and the next Update reloads the active
 * scene and calls Manager.Restart to reset the water.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

   
    private Rigidbody2D rb2d;
    private SpriteRenderer spriteRenderer;
    private BoxCollider2D playerBoxCollider2D;
    private Animator animator;
    private AudioSource audioSource;
    public AudioClip playerJump;
    public AudioClip playerWalk;

    Manager manager;
    [SerializeField]
    private float speed;
    [SerializeField]
    private float jumpForce;
    [SerializeField]
    private LayerMask raycastLayerMask;
    [SerializeField]
    private float raycastDistance;
   
    private float xInput;
    /// <summary>
    /// Set in Update and cleared only when a jump fires, so a press made in the air stays pending
    /// until the first grounded physics step.
    /// </summary>
    private bool playerJustPressJump;
    private bool facingLeft;
    /// <summary>
    /// Written only by CheckGrounded at the end of FixedUpdate, so a jump decision uses the
    /// previous step's raycast result.
    /// </summary>
    [SerializeField]
    private bool isGrounded;
    public bool isDead = false;

    [SerializeField]
    private Collider2D colliderBelow;

    Rect colliderBounds;
    
    private Vector2 startingPos;



    // Use this for initialization
    private void Start () {
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        playerBoxCollider2D = GetComponent<BoxCollider2D>();
        startingPos = rb2d.position;

        // If no object named Manager exists, Find returns null and this line throws.
        manager = GameObject.Find("Manager").GetComponent<Manager>();
        audioSource = GetComponent<AudioSource>();
    }

    private void Respawn()
    {
        Debug.Log("Respawn called");
        // The reload is asynchronous, so the lines below still run on this instance. Clearing
        // isDead stops every following frame from starting another reload.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        //reset the dead state
        isDead = false;
        //call restart on the manager
        manager.Restart();



    }

        // Update is called once per frame
        private void Update () {
        // The value is read every frame but only used in FixedUpdate, where it sets horizontal
        // velocity.
        xInput = Input.GetAxisRaw("Horizontal");
        
 
        // The sprite flips only on nonzero input opposite to the current facing, so zero input
        // keeps the last facing.
        if (facingLeft && xInput > 0)
        {
            facingLeft = false;
            spriteRenderer.flipX = facingLeft;
        }
        else if (!facingLeft && xInput < 0)
        {
            facingLeft = true;
            spriteRenderer.flipX = facingLeft;
        }

        if (Input.GetButtonDown("Jump"))
        {
            playerJustPressJump = true;
            // The sound plays on every press, even when the player is airborne and no jump
            // follows.
            audioSource.PlayOneShot(playerJump, 0.7f);
        }

        if (isDead)
        {
            Respawn();
        }
       
    }

    private void FixedUpdate()
    {

        // Only x is replaced and y is kept, so gravity and jump impulses carry through. For
        // example, xInput -1 with speed 5 gives an x velocity of -5.
        rb2d.velocity = new Vector2(xInput * speed, rb2d.velocity.y);
        animator.SetFloat("walkingSpeed", Mathf.Abs(rb2d.velocity.x));
      

        if (playerJustPressJump)
        {
            if (isGrounded)
            {
                // An impulse changes velocity by jumpForce divided by the body's mass in a single
                // step.
                rb2d.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
                playerJustPressJump = false;
               
            }
        }

        colliderBelow = CheckGrounded();
        CheckHitObstacle();

    }
    private Collider2D CheckGrounded()
    {


        // Built from the collider's world-space bounds, so yMin is its bottom edge and xMin and
        // xMax are its sides.
        colliderBounds = new Rect(
           playerBoxCollider2D.bounds.min.x,
           playerBoxCollider2D.bounds.min.y,
           playerBoxCollider2D.bounds.size.x,
           playerBoxCollider2D.bounds.size.y
           );
        Vector2 rectBottomLeftPosition = new Vector2(colliderBounds.xMin, colliderBounds.yMin);
        Vector2 rectBottomRightPosition = new Vector2(colliderBounds.xMax, colliderBounds.yMin);

        // Each ray reaches raycastDistance downward and only hits layers in raycastLayerMask, so
        // one foot on an edge still counts as grounded.
        RaycastHit2D leftRaycastHit = Physics2D.Raycast(rectBottomLeftPosition, Vector2.down, raycastDistance, raycastLayerMask);
        // The debug ray is drawn one unit long whatever raycastDistance is.
        Debug.DrawRay(rectBottomLeftPosition, Vector2.down, Color.magenta);

        RaycastHit2D rightRaycastHit = Physics2D.Raycast(rectBottomRightPosition, Vector2.down, raycastDistance, raycastLayerMask);
        Debug.DrawRay(rectBottomRightPosition, Vector2.down, Color.magenta);


        if (leftRaycastHit.collider != null || rightRaycastHit.collider != null)
        {

            // OnLanding runs only on the step where the player goes from airborne to grounded.
            if (!isGrounded)
            {
                OnLanding();
            }
            isGrounded = true;
        }
        
        
        else
        {
            isGrounded = false;
        }

        // When both rays hit, the left collider is the one returned.
        if (leftRaycastHit.collider != null)
        {

            return leftRaycastHit.collider;
        }
        if (rightRaycastHit.collider != null)
        {

            return rightRaycastHit.collider;
        }
        return null;
    }

    private void CheckHitObstacle()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The layer check returns early, so an object that is both on the Obstacle layer and
        // Enemy-tagged logs only the obstacle message.
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Obstacle"))
        {
            Debug.Log("Collide with obstacle");
            isDead = true;
            return;
        }
        if(collision.gameObject.tag == "Enemy")
        {
            Debug.Log("Collide with enemy");
            isDead = true;
        }
    }
   

    void OnLanding()
    {
        Debug.Log("On land");
       
    }

}
