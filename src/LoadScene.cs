/*
 * Loads the scene at build index levelToLoad when a Player-tagged object touches this object's
 * non-trigger collider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{

    
    public int levelToLoad;

    BoxCollider2D ExitBoxCollider;
    
    
   private void Start () {
        ExitBoxCollider = GetComponent<BoxCollider2D>();
        

    }

    private void Update () {
    
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player") 
        {
            Debug.Log("Exit OnCollisionEnter2D");
            // The default single-mode load replaces the current scene, destroying this object with
            // it.
            UnityEngine.SceneManagement.SceneManager.LoadScene(levelToLoad);  
        }
    }
}
