/*
 * Hurts the player by one point through TrapDamage when he enters this trigger and then runs
 * Hero_Controller.HurtPlayer; unlike the other traps, it leaves his velocity alone.
 */
using UnityEngine;

public class SpikeWall : MonoBehaviour
{
    public Transform player;   // Referência ao objeto do player na cena 2D 


    // Método chamado automaticamente quando algo entra em contato com um trigger 2D
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))   // Verifica se o objeto que colidiu tem a tag "Player"
        {
            player.GetComponent<Character_Manager>().TrapDamage();   // Chama método TrapDamage para o player levar 1 pontos de dano
            player.GetComponent<Hero_Controller>().HurtPlayer();   // Chama método HurtPlayer do player, para animação de machucar
        }
    }
}
