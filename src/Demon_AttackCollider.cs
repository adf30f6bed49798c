/*
 * Deals hitPoint damage to any Player-tagged collider entering this trigger, through that
 * collider's own Character_Manager.
 */
using UnityEngine;

public class Demon_AttackCollider : MonoBehaviour
{
    public int hitPoint;
    private void OnTriggerEnter2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            collision.GetComponent<Character_Manager>().EnemyDamage(hitPoint);
        }
    }
}
