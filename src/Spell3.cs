/*
 * Each time it is enabled, moves to Spawn1, Spawn2 or Spawn3 at random; SpellProjectile fires the
 * projectile from there using the prefab's own rotation.
 */
using UnityEngine;

public class Spell3 : MonoBehaviour
{
    public GameObject projectileArcane;

    
    GameObject spawn;

    int spawnNumber;


    void OnEnable()
    {
        spawnNumber = Random.Range(1, 4);
        spawn = GameObject.Find("Spawn" + spawnNumber);
        transform.position = spawn.transform.position;
    }

    public void SpellProjectile(){
         Instantiate(projectileArcane, transform.position, projectileArcane.transform.rotation);

    }
}
