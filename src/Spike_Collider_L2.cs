/*
 * On player entry, zeroes the hero's velocity, kicks it upward with an impulse of forceSpike and
 * deals 1 damage.
 */
using UnityEngine;

public class Spike_Collider_L2 : MonoBehaviour
{
    GameObject player;
    [SerializeField]private float forceSpike;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player"); 
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player.GetComponent<Hero_Controller>().rb2D.velocity = Vector2.zero;
            // The x term reads the velocity that was just zeroed, so it is always 0.
            player.GetComponent<Hero_Controller>().rb2D.AddForce(new Vector2(player.GetComponent<Hero_Controller>().rb2D.velocity.x, forceSpike), ForceMode2D.Impulse);
            player.GetComponent<Character_Manager>().EnemyDamage(1);
        }
    }
}
