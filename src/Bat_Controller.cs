/*
 * Flies the bat straight at the player until it is within 1.5 units, then deals hitPoint damage
 * every 0.5 seconds. At zero health it stops itself and falls.
 */
using UnityEngine;

public class Bat_Controller : MonoBehaviour
{
    public Transform player;

    public float speed = 2f;

    private float attackTime;

    public int hitPoint;
   
    void Start()
    {
        attackTime = 0;
    }

    
    void FixedUpdate()
    {
        Movement();
        Death();
    }

    private void Movement(){

        if(Vector2.Distance(transform.position, player.position) > 1.5){
            // Moving out of range resets the timer, so each new approach waits a full 0.5 seconds
            // before the first hit.
            attackTime = 0;
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }else{
            Attack();
            
        }
    }

    private void Attack(){

        attackTime += Time.deltaTime;

        if(attackTime >= 0.5f){
            attackTime = 0;
            player.GetComponent<Character_Manager>().EnemyDamage(hitPoint);
        }
        
    }

    private void Death(){

        if(GetComponent<Character_Manager>().healthPoints <= 0){

            enabled = false;
            GetComponent<CircleCollider2D>().enabled = false;
            // A gravity scale of 1 with zero drag lets the dead body drop freely.
            GetComponent<Rigidbody2D>().gravityScale = 1;
            GetComponent<Rigidbody2D>().drag = 0;
        }
    }

    
}
