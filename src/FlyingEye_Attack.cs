/*
 * Deals 1 damage to the assigned player Transform's Character_Manager whenever a Player-tagged
 * collider enters this trigger.
 */
using UnityEngine;

public class FlyingEye_Attack : MonoBehaviour
{

    private readonly int hitPoint = 1; //Pontos de ataque
    public Transform player;

    void OnTriggerEnter2D(Collider2D collision)
    {
        
        if(collision.CompareTag("Player")){
           
            
            player.GetComponent<Character_Manager>().EnemyDamage(hitPoint);

        }
    }
}
