/*
 * Hurts the player by one point when he enters the trap, then stops him and knocks him to the
 * left.
 */
using UnityEngine;

public class SpikeTrap : MonoBehaviour
{
    private GameObject player;    // Referência ao GameObject do jogador

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");  // Busca o player na cena pelo tag "Player"
    }


    // Detecta colisão 2D com trigger (ex: espinhos, armadilhas)
    private void OnTriggerEnter2D(Collider2D collision)  
    {
        if (collision.CompareTag("Player"))  // Se o que entrar em contato foi tag Player
        {
            player.GetComponent<Character_Manager>().EnemyDamage(1);  // Aplica 1 ponto de dano no player (via Character_Manager)
            player.GetComponent<Hero_Controller>().rb2D.velocity = Vector2.zero;  // Zera a velocidade horizontal e vertical do player, parando momentaneamente
            // The push always goes toward negative x, whichever side he came from; as an impulse
            // it changes his velocity by 10 divided by his mass.
            player.GetComponent<Hero_Controller>().rb2D.AddForce(new Vector2(-10, 0), ForceMode2D.Impulse);  // Empurra o player para a esquerda com força rápida e pontual (Impulse)
        }
    }
}
