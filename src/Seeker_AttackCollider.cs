/*
 * When the player enters this trigger, deals 2 damage through the Character_Manager of the
 * Player-tagged object found at start.
 */
using UnityEngine;

public class Seeker_AttackCollider : MonoBehaviour
{
    private GameObject player;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    private void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            player.GetComponent<Character_Manager>().EnemyDamage(2);
        }
    }
}
