/*
 * Instantiates missileGO at spawnPoint's position and rotation, first on the opening frame and
 * then every spawnDelay seconds.
 */
using UnityEngine;

public class MissileSpawn : MonoBehaviour
{
    public GameObject missileGO;
    public Transform spawnPoint;
    public float spawnDelay = 30f;
    private float nextTimeToSpawn;


    // Update is called once per frame
    void Update()
    {
        if(nextTimeToSpawn <= Time.time)
        {
            SpawnMissile();
            // The next time is measured from the current time, not the previous target, so a late
            // frame pushes back every later spawn.
            nextTimeToSpawn = Time.time + spawnDelay;
        }

        
    }
    private void SpawnMissile()
    {
        Instantiate(missileGO, spawnPoint.position, spawnPoint.rotation);
    }
}
