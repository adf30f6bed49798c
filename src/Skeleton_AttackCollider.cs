/*
 * Deals hitPoint damage to the Character_Manager of any Player-tagged collider that enters this
 * trigger.
 */
using UnityEngine;

public class Skeleton_AttackCollider : MonoBehaviour
{
    public int hitPoint;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            collision.GetComponent<Character_Manager>().EnemyDamage(hitPoint);
        }
    }
}
