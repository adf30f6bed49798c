/*
 * Starts the bats of the first boss event once the player enters this trigger, enabling each bat's
 * BatDecoration movement and its AudioSource, then shuts itself off.
 */
using UnityEngine;

public class BatTrigger : MonoBehaviour
{
    public Transform[] bat;    // Array que guarda todos os morcegos relacionados ao evento 1 do boss 1

    private void OnTriggerEnter2D(Collider2D collision)  // Verifica se algum objeto colidiu 2D com o trigger
    {
        if (collision.CompareTag("Player"))   // Verifica se a colisão na tag Player
        {
            foreach (Transform batWalk in bat)  // Loop pelos morcegos que estão no array
            {
                batWalk.GetComponent<BatDecoration>().enabled = true;    // Ativa o script Bat Decoration do morcego
                batWalk.GetComponent<AudioSource>().enabled = true;      // Ativa o som do morcego
            }

            // The collider is switched off too, because trigger callbacks still reach a disabled
            // MonoBehaviour.
            enabled = false;      // Desativa o script desse objeto
            GetComponent<BoxCollider2D>().enabled = false;  // Desativa o colisor 2D
        }
    }
}
