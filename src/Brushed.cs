/*
 * Moves this projectile toward the object named Point at speed units per second. Reaching the
 * point or touching the player spawns an impact effect, hides ThunderArcane and destroys the
 * projectile. Only a player hit deals the 1 point of damage.
 */
using UnityEngine;

public class Brushed : MonoBehaviour
{
    public float speed;
    private GameObject pointTarget;
    private GameObject player;
     public GameObject impactEffect;
    private GameObject thunderArcane;

    private readonly int hitPoint = 1;

    void Start()
    {
        pointTarget = GameObject.Find("Point");
        player = GameObject.FindGameObjectWithTag("Player");
        thunderArcane = GameObject.Find("ThunderArcane");
    }

    void Update()
    {
        Movement();
    }

    private void Movement(){

        transform.position = Vector2.MoveTowards(transform.position, pointTarget.transform.position, speed * Time.deltaTime); 

        // The comparison succeeds because MoveTowards returns the target itself once the remaining
        // distance is within one step.
        if(transform.position == pointTarget.transform.position){
            Instantiate(impactEffect, transform.position, transform.rotation);
            thunderArcane.gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){
             player.GetComponent<Character_Manager>().EnemyDamage(hitPoint);
             Instantiate(impactEffect, transform.position, transform.rotation);
             thunderArcane.gameObject.SetActive(false);
             Destroy(gameObject);
        }
    }
      
      
    
}
