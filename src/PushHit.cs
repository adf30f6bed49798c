/*
 * Damages the player by one point and knocks him back when he enters this trigger, zeroing his
 * velocity before the push.
 */
using UnityEngine;

public class PushHit : MonoBehaviour
{
    public Transform player;  // Referência ao Transform do jogador (a ser empurrado)
    public float pushForce;   // Força aplicada no eixo X ao empurrar
    public float push;        // força aplicada no eixo Y ao empurrar

    private readonly int hit = 1;  // Valor do dano causado pela pancada (constante)


    // Método chamado quando um objeto entra em contato com o trigger 
    private void OnTriggerEnter2D(Collider2D collision)  
    {
        if (collision.CompareTag("Player"))  // Checa se o objeto colidido tem a tag "Player"
        {
            player.GetComponent<Character_Manager>().EnemyDamage(hit);  // Aplica dano ao player chamando método do Character_Manager constante 1
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero; // Zera a velocidade horizontal (X) e vertical (Y) do player
            // ForceMode2D.Force in a single call acts for one physics step, so the velocity change
            // is force × fixed timestep ÷ mass: pushForce 500 with a 0.02 step and mass 1 gives 10
            // units per second sideways.
            player.GetComponent<Rigidbody2D>().AddForce(new Vector2(pushForce, push), ForceMode2D.Force);   // Aplica uma força física (empurrão) no player para os lados (pushForce) e para cima (push)
        }
    }
}
