/*
 * Holds a character's health for the player and the bosses alike; other scripts treat healthPoints
 * at or below zero as death. Damage and healing change the value with no floor or cap, and Update
 * requests the Die animation on every frame while health stays at or below zero.
 */
using UnityEngine;

public class Character_Manager : MonoBehaviour
{
    public int healthPoints;   // Pontos de vida do personagem (pode ser player ou inimigo)
    public Transform skin; // Referência ao objeto
                                  


    private void Update()

    {
        Die();
    }

    // Método chamado quando o personagem recebe dano de inimigo
    public void EnemyDamage(int value)
    {
        // No floor: health 1 minus 2 gives -1, which still reads as dead everywhere.
        healthPoints -= value;  // Subtrai a quantidade de dano recebido dos pontos de vida
        // The second argument of Animator.Play is the layer, so Hurt plays on layer 1 and leaves
        // the base layer running.
        skin.GetComponent<Animator>().Play("Hurt", 1);  // Toca animação de "Hurt" (leva dano) com valor 1 representado no animator para branco, para representar que o player foi ferido.
    }


    // Método chamado quando o personagem recebe dano de uma armadilha de espinhos
    public void TrapDamage()
    {
        healthPoints --;  // Subtrai 1 ponto de vida, que representa se tratar de uma armadilha de espinhos.
        skin.GetComponent<Animator>().Play("Hurt", 1);  // Toca animação de "Hurt" (leva dano) com valor 1 representado no animator para branco, para representar que o player foi ferido.
    }


    // Algumas propriedades caso o player pegue um coração
    public void AddLifePlayer()
    {
        healthPoints ++;
    }


    // Método chamado quando o personagem morre
    private void Die()
    {
        if (healthPoints <= 0)    // Se os pontos de vida forem menores ou iguais a zero
        {
            // Layer -1 plays the first state named Die found in any layer.
            skin.GetComponent<Animator>().Play("Die", -1);  // Toca animação de "morte" sem repetir e varrendo qualquer condição que possa estar acontecendo na animação.
        }
    }

    // Mata o player, se ele entrar em contato com trigger Lava
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Caso o trigger entre em contato com o player.
        if (collision.CompareTag("Lava"))
        {
            // Die acts only when health is already at or below zero, so touching lava on its own
            // just moves the skin behind it; LavaHitKill sets the health to 0 separately.
            skin.GetComponent<SpriteRenderer>().sortingOrder = -3;  // Coloca a skin atrás da lava ajustando a ordem de desenho.
            Die();   // Executa método acima  
        }
    }
}
