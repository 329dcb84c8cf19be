/*
 * Forwards Restart to the assigned WaterBehavior's Respawn; PlayerController calls Restart after a
 * death.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{
    public WaterBehavior wBehavior;
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Restart()
    {
        wBehavior.Respawn();
    }
        
    
}
