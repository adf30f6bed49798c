/*
 * While the player stays in this trigger, flips the skin's x scale to face the player and plays
 * its Attack clip.
 */
using UnityEngine;

public class NinjaRange : MonoBehaviour
{
    public Transform skin;
    public Transform player;
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // If the x positions are equal, neither branch runs and the skin keeps its current
            // facing.
            if (transform.position.x > player.position.x)
            {
                skin.localScale = new Vector3(-1, 1, 1);
            }
            else if (transform.position.x < player.position.x)
            {
                skin.localScale = new Vector3(1, 1, 1);
            }

            skin.GetComponent<Animator>().Play("Attack");
        }
    }
}
