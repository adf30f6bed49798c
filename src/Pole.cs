/*
 * Raises the lava platforms when the player's attack strikes this pole, but only after the boss's
 * MiniBoss_Controller reports activeGear. The side the player stands on picks the Active or
 * Active2 animation. On either side the pole shows the platforms, disables its own capsule
 * collider and plays its sound.
 */
using UnityEngine;

public class Pole : MonoBehaviour
{
    public GameObject platforms;  // Uma plataforma que irá nascer por a cima da lava.
    private GameObject boss;   // Status node Chefão
    private GameObject player;   // Acessar player
    private AudioSource audioSource; // Ativar som da plataforma nascer


    void Start()
    {
        boss = GameObject.FindGameObjectWithTag("Boss");  // Achando objeto Boss
        player = GameObject.FindGameObjectWithTag("Player");  // Achando objeto Player
        audioSource = GetComponent<AudioSource>();   // Achando audioSource
    }


    // Caso entre em contato com trigger
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Caso ja tenha ativado a potência máxima do eletroíma e for um ataque do player, a polia vai ativar plataforma.
        if (boss.GetComponent<MiniBoss_Controller>().activeGear == true && collision.CompareTag("Attack"))
        {
            // Se a posição X do jogador for maior que a posição X deste objeto (direita)
            if (player.transform.position.x > transform.position.x)
            {
                // Chosen when the player is to the right of the pole; if his x equals the pole's
                // exactly, neither branch runs and the hit is ignored.
                GetComponent<Animator>().Play("Active2", -1);  // Toca a animação 'Active2' (parte da direita) sem limitação de duração.
                platforms.gameObject.SetActive(true);  // Ativa o objeto 'platforms'
                // With the collider off no further trigger reaches this pole, so it raises the
                // platforms only once.
                GetComponent<CapsuleCollider2D>().enabled = false;  // Desativa o colisor até o player morrer
                audioSource.Play();    // Tocar o audio das plataformas.
            }

            // Se a posição X do jogador for menor que a posição X deste objeto (esquerda)
            else if (player.transform.position.x < transform.position.x)
            {
                GetComponent<Animator>().Play("Active", -1);  // Toca a animação 'Active' (parte da esquerda) sem limitação de duração.
                platforms.gameObject.SetActive(true);  // Ativa o objeto 'platforms'
                GetComponent<CapsuleCollider2D>().enabled = false;  // Desativa o colisor até o player morrer
                audioSource.Play();  // Tocar o audio das plataformas.
            }
        }
    }
}
