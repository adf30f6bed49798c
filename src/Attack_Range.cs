/*
 * While the player stays in range, adds up time and plays the archer's Attack animation each time
 * 0.3 seconds have built up.
 */
using UnityEngine;

public class Attack_Range : MonoBehaviour
{
    public Animator animatorArcher;

    private float attackTime;

    
   
    void Start()
    {
       
    }

   
    private void OnTriggerStay2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            // The timer keeps its value when the player leaves, so a return can trigger an attack
            // sooner.
            attackTime += Time.deltaTime;

            if(attackTime >= 0.3f){

                animatorArcher.Play("Attack");
                attackTime = 0;
            }
           
        }

    }

    private void OnTriggerExit2D(Collider2D collision) {
        
    }
}
