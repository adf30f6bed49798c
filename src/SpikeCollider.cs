/*
 * Bounces the player off a solid spike wall: on a physics collision with him it zeroes his
 * velocity, applies an upward impulse of 12 and deals one point of damage.
 */
using UnityEngine;

public class SpikeCollider : MonoBehaviour
{
    public Transform player;  // Player
    private readonly int hitPoint = 1;  // Dano aplicado se player colidir com a parede de espiinhos.


    void Update()
    {
        
    }


    // Se algo colidir com a parede de espinhos
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player"))   // Caso seja player.
        {
            player.GetComponent<Hero_Controller>().rb2D.velocity = Vector2.zero;   // Congela momentaneamente a velocidade de player.
            // Because velocity is zeroed first, the bounce is the same however fast he hit: at
            // mass 1 the impulse gives 12 units per second upward.
            player.GetComponent<Hero_Controller>().rb2D.AddForce(new Vector2(0, 12), ForceMode2D.Impulse);  // Player é empurrado para cima.
            player.GetComponent<Character_Manager>().EnemyDamage(hitPoint);  // Método aplica valor (1)
        }
    }
}
