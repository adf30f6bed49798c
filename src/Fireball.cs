/*
 * Drives a fireball along its own right vector by resetting its Rigidbody2D velocity on each
 * physics step. Hitting the ground or the player zeroes speed, so the next FixedUpdate stops it,
 * and starts the Explosion animation. The player also loses one health point, and Destroy removes
 * the fireball when the animation calls it.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{

    [Header("Variaveis")]
    [SerializeField]
    private float speed;    // Velocidade

    [Header("Componentes")]
    [SerializeField]
    private Rigidbody2D fireRb;    // Física
    [SerializeField]
    private Animator fireAnim;     // Animações
    private GameObject player;     // Detectar se acertou player

    // Acessando propriedads do Player
    void Start()
    {
        // Damage goes to the object found here by tag, not to the collider that was hit.
        player = GameObject.FindGameObjectWithTag("Player");    // Acessando player
    }


    private void FixedUpdate()
    {
        Movement();    // Atualiza o movimento a cada frame de física
    }

    // Movimentação do projétil
    private void Movement()  
    {
        // The direction follows the object's rotation, so the rotation it is spawned with decides
        // where it flies.
        fireRb.velocity = transform.right * speed;  // Define a velocidade do projétil para a frente (transform.right)
    }

    // Verifica se a bola acertou triggers
    private void OnTriggerEnter2D(Collider2D collision)  
    {
        if (collision.CompareTag("Ground") || collision.CompareTag("Player"))   // Caso acerte o chão ou player
        {
            speed = 0f;   // Para o projétil
            fireAnim.Play("Explosion", -1);  // Aciona animação de explosão
        }

        if (collision.CompareTag("Player"))   // Caso acerte player
        {
            player.GetComponent<Character_Manager>().EnemyDamage(1);    // Aplica dano ao player 
        }

    }

    private void Destroy()    // Método que destrói o projétil (Animator)
    {
        Destroy(gameObject);  // Destroi o projétil atual
    }
}
