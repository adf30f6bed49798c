/*
 * When the player enters this trigger, it deals 1 damage to the player and gives the player's
 * Rigidbody2D an impulse of 3 on x and force on y. The player object is found by tag in Start.
 */
using UnityEngine;

public class ContactTop : MonoBehaviour
{
    private GameObject player;
    public float force;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            player.GetComponent<Character_Manager>().EnemyDamage(1);
            player.GetComponent<Hero_Controller>().rb2D.AddForce(new Vector2(3, force), ForceMode2D.Impulse);
        }
    }
}
