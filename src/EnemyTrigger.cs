/*
 * After a Player-tagged collider enters this trigger, the serialized Enemy object glides toward
 * the fixed point (0, 2.25) every frame. Nothing here resets trapTriggered, so the motion
 * continues once started.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour
{
    private Rigidbody2D rb2d;
    [SerializeField]
    private GameObject Enemy;
    private bool trapTriggered = false;
    Vector2 goal = new Vector2(0.0f, 2.25f);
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
            
            

            // The speed is 10 units per second, so at 60 fps each step is about 0.167 units, and
            // MoveTowards stops exactly on goal without overshooting.
            var step = 10.0f * Time.deltaTime;
            Enemy.transform.position = Vector2.MoveTowards(Enemy.transform.position, goal, step);

          
        }

    }
}
