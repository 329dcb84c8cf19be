/*
 * When a Player-tagged collider enters this object's box collider, the linked destroyGO is
 * destroyed and the collider stops being a trigger, so later contact is solid.
 */
using UnityEngine;

public class DestroyItSelf : MonoBehaviour {
    public GameObject destroyGO;
    private BoxCollider2D boxCollider2D;
    private Rigidbody2D rb2d;
   
    private void Start()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        // Trigger mode is what routes contacts to OnTriggerEnter2D instead of a physical
        // collision.
        boxCollider2D.isTrigger = true;
 

    }
    private void Update()
    {


    }

    private void OnTriggerEnter2D(Collider2D other)
    {


        if (other.tag == "Player")
        {
            Debug.Log("DestroyItself collide with Player");
            Destroy(destroyGO);
            boxCollider2D.isTrigger = false;

        }
    }
}
