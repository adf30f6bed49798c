/*
 * Moves a platform back and forth between pointA and pointB, and carries the player along by
 * parenting him to it while they touch. goRight sets the current target, true for pointA and false
 * for pointB, and its inspector value picks the starting direction.
 */
using UnityEngine;

public class Plataform_Moving : MonoBehaviour
{
    public float speed = 1f;  // Velociade da plataforma
    public Transform pointA;  // Variavel atribuindo valores a ela, referente ao pozisionamento. 
    public Transform pointB;  // Variavel atribuindo valores a ela, referente ao pozisionamento. 

    public Transform skin;    // Acesso para trazer sprites das plataformas. propriedades dela.

    public bool goRight;    // Direciona plataforma, se em contato com player.
    public bool moving;    // Ativa e desativa a flag de contato da plataforma com o player.


    void Start()
    {
        
    }

    
    void Update()
    {
        Movement();
    }


    // Movimentação da plataforma 
    private void Movement()
    {
        
        if (goRight) // Resolução para seguir o movimento em direção ao pointA
        {
            // The turn is checked before the move, so within 0.2 of the point the direction flips
            // but the platform still takes this frame's step toward the old point.
            if (Vector2.Distance(transform.position, pointA.position) < 0.2f) // Caso a distância da plataforma até o pointA seja menor que 0.2f
            {
                goRight = false; // Inverte a direção da plataforma
            }

            // MoveTowards stops at the target, so speed only sets how fast the gap closes, by
            // default 1 unit per second.
            transform.position = Vector2.MoveTowards(transform.position, pointA.position, speed * Time.deltaTime); // Movimentação da plataforma em direção ao pointA.position
        }

        else
        {

              if (Vector2.Distance(transform.position, pointB.position) < 0.2f) // Caso a distância da plataforma até o pointB seja menor que 0.2f
            {
                goRight = true; // Inverte a direção da plataforma
            }

            transform.position = Vector2.MoveTowards(transform.position, pointB.position, speed * Time.deltaTime); // Movimentação da plataforma em direção ao pointB.position



        }

    }

    // Função para o parent nas plataformas para o player seguir o movimento da plataforma em contato.
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player")) // Entendendo o contato do player.
        {
            // SetParent keeps the player's world position by default, so he does not jump, and
            // later platform moves shift him by the same amount.
            collision.collider.transform.SetParent(transform);  // O player passa a ser filho da plataforma e se move junto com ela.
        }
    }

    // Função para o parent nas plataformas para o player parar ao contato se mover caso sair da plataforma.
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player")) // Sem contato com tag player 
        {
            // Detaching puts the player back at the scene root, whatever parent he had before
            // landing.
            collision.collider.transform.SetParent(null);  // Remove o parent para o player não se mover junto da plataforma.
        }
    }
}
