/*
 * After a Player-tagged collider enters this trigger, the serialized Enemy object moves toward the
 * fixed point (3, 6.35) every frame. Nothing here resets trapTriggered, so it keeps moving after
 * the first contact.
 */
using UnityEngine;

public class EnemyTrigger2 : MonoBehaviour
{
    private Rigidbody2D rb2d;
    [SerializeField]
    private GameObject Enemy;
    private bool trapTriggered = false;
    Vector2 goal = new Vector2(3f, 6.35f);
    private void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();

    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            Debug.Log(gameObject.name);
            trapTriggered = true;


        }
    }

    // Update is called once per frame
    void Update()
    {
        if (trapTriggered)
        {
            
            

            var step = 10.0f * Time.deltaTime;
            // The step scales with frame time, so the speed stays 10 units per second at any frame
            // rate, and MoveTowards halts on goal instead of passing it.
            Enemy.transform.position = Vector2.MoveTowards(Enemy.transform.position, goal, step);

          
        }

    }
}
