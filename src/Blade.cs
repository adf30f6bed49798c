/*
 * Moves a blade around four waypoints, spinning it 800 degrees per second clockwise, and damages
 * the player on contact. Start aims it at pointA, and each time it sits on a waypoint the next one
 * becomes the target, giving the loop A, B, C, D, A. Once the boss's healthPoints reach zero it
 * heads for pointE instead, and Death then drops it under gravity with its collider off.
 * Camera_Controller enables these blades when the first boss fight begins.
 */
using UnityEngine;

public class Blade : MonoBehaviour
{
    private GameObject player;   // Player.
    private GameObject boss;   // Node do chefão.

    public Transform pointA;  // Ponto de referência 1
    public Transform pointB;  // Ponto de referência 2
    public Transform pointC;  // Ponto de referência 3
    public Transform pointD;  // Ponto de referência 4
    public Transform pointE;  // Ponto de referência final de morte do chefão. 

    [SerializeField]
    private float speed;    // Velocidade de movimento das serras.
    private readonly int hitPoint = 1;   // Dano a ser aplicado.
    private Vector3 targetPosition;   // Posição alvo da serra.


    // Acessar o player
    void Start()
    {
        targetPosition = pointA.position;    // Posição referente pointA, para iniciar as serras em movimento e constante.
        player = GameObject.FindGameObjectWithTag("Player");  // Acessando o player.
        boss = GameObject.FindGameObjectWithTag("Boss");  // Acessando o node chefe.
    }


    void Update()
    {
        Movement();    // Puxar método para as serras se movimentarem. 
    }  
    
    
    // Serras do chefão.
    private void Movement()
    {
        // Caso alcançe posição referente pointA impeça a serra de sair do local
        if (transform.position == pointA.position)
        {
            // Arrival is detected with Vector3 ==, which accepts a tiny error. MoveTowards lands
            // exactly on the target when it is within one step, and the position is written back
            // as a Vector2 with z 0, so the waypoints need z 0 as well.
            targetPosition = pointB.position;    // Alocando ponto B na variavel.
        }

        // Caso alcançe posição referente pointB impeça a serra de sair do local e movimente.
        else if (transform.position == pointB.position)
        {
            targetPosition = pointC.position;    // Alocando ponto C na variavel.
        }

        // Caso alcançe posição referente pointC impeça a serra de sair do local e movimente.
        else if (transform.position == pointC.position)
        {
            targetPosition = pointD.position;   // Alocando ponto D na variavel.
        }

        // Caso alcançe posição referente pointD impeça a serra de sair do local e movimente.
        else if (transform.position == pointD.position)
        {
            targetPosition = pointA.position;  // Retoma as serras atualizando o ponto alvo.
        }

        // Caso vida do node seja menor igual a 0, será direcionado para pointE.
        else if (boss.GetComponent<Character_Manager>().healthPoints <= 0)
        {
            // The boss check comes last, so it applies only on frames when the blade is between
            // waypoints. Since a blade rests on a waypoint for a single frame, it turns toward
            // pointE at most one frame after the boss dies.
            targetPosition = pointE.position;  // Alocando ponto E na variavel.
        }

        // Faz a Serra se mover em direção ao ponto alvo com a velociade e tempo referente ao componente transform.
        transform.position = Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);

        // Faz a Serra girar a cada iteração em relação ao seu eixo z e a sua velocidade de rotação referente ao componente transform.
        transform.Rotate(0, 0, -800f * Time.deltaTime);
    }


    // Caso o player entre em contato com o trigger attack, será atribuido dano ao player.
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Caso o player entrar em contato com esse trigger e enbled aplicar dano.
        if (collision.CompareTag("Player") && enabled)
        {
            // Each entry deals one point through the player object found in Start.
            player.GetComponent<Character_Manager>().EnemyDamage(hitPoint);  // Método utilizado para aplicar dano no player.
        }
    }


    // Ao chegar no PointE será chamado esse método.
    public void Death()
    {
        // Caso o node esteja sem vida, pausa a rotação e adiciona gravidade as serras.
        if (boss.GetComponent<Character_Manager>().healthPoints <= 0)
        {
            transform.Rotate(0, 0, 0);  // Pausa a rotação.
            GetComponent<CircleCollider2D>().enabled = false;  // Desativa o collider da serra.
            // AddComponent creates a new Rigidbody2D with gravity scale 1, so the blade falls, and
            // with its collider off it can no longer reach the player.
            gameObject.AddComponent<Rigidbody2D>().gravityScale = 1;  // Adiciona gravidade para descer a serra.
        }
    }
}
