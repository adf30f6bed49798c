/*
 * On player entry, clears the hero's velocity, applies an upward impulse of forceSpike and deals 1
 * damage. Active and Disabled set the Animator's Active flag.
 */
using UnityEngine;

public class SpikeGround : MonoBehaviour
{
    [SerializeField]private Animator spikeAnim;
    GameObject player;
    [SerializeField] private float forceSpike;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    private void Update()
    {
        
    }
    void Active()
    {
        spikeAnim.SetBool("Active", true);
    }
    void Disabled()
    {
        spikeAnim.SetBool("Active", false);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player.GetComponent<Hero_Controller>().rb2D.velocity = Vector2.zero;
            // velocity.x is read after being zeroed, so it is 0 and the impulse is purely
            // vertical.
            player.GetComponent<Hero_Controller>().rb2D.AddForce(new Vector2(player.GetComponent<Hero_Controller>().rb2D.velocity.x, forceSpike), ForceMode2D.Impulse);
            player.GetComponent<Character_Manager>().EnemyDamage(1);
        }
    }
}
