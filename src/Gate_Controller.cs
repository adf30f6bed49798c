/*
 * Moves a gate between two points to lock the first boss arena. While unlocked and before the boss
 * dies it slides to pointA, locks there and plays its sound once. Once locked it waits for the
 * boss's healthPoints to reach zero, slides to pointB, then unlocks and records the kill.
 * Camera_Controller reads isLocked to decide whether to frame the arena, and Gate_Trigger enables
 * this component when the player enters.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gate_Controller : MonoBehaviour
{
    public Transform gate;     // Referência ao transform do próprio portão
    public Transform pointA;   // Primeiro ponto extremo do portão
    public Transform pointB;   // Segundo ponto extremo do portão
    private GameObject boss;  // Referência aos parâmetros comuns dos chefões
    public float speed = 1f;  // Controle da velocidade do Gate
    public Transform player;  // Acessando o player
    public Text heartText;   // Acessando o valor do coração

    [Header("AudioClip")]
    private AudioSource audioSource;   // Componente de áudio para tocar um som

    /// <summary>
    /// Public because the camera reads it every frame; Start resets it to false.
    /// </summary>
    public bool isLocked;     // Indica se o portão está bloqueado
    private bool bossKilled;  // Indica se o boss foi derrotado

    // Inicializa variáveis no começo
    void Start()    
    {
        isLocked = false;     // Portão não bloqueado por padrão
        bossKilled = false;   // Boss ainda vivo
        audioSource = GetComponent<AudioSource>();  // Recupera o componente de áudio
        boss = GameObject.FindGameObjectWithTag("Boss");  // Encontra o boss na cena pela tag
    }

    void Update()
    {
        Movement();  
    }

    // Movimentação do portão
    private void Movement()  
    {
        // Se portão NÃO travado e boss NÃO morreu
        if (!isLocked && bossKilled == false)    
        {
            // Move em direção ao ponto A
            transform.position = Vector2.MoveTowards(transform.position, pointA.position, speed * Time.deltaTime);

            // Caso a distância dele para o ponto A for menor que 0.1
            if (Vector2.Distance(transform.position, pointA.position) < 0.1f)
            {
                // Setting the flag here also limits the sound to a single play, since this branch
                // is not entered again while locked.
                isLocked = true;   // Trava o portão
                audioSource.Play();  // Toca som av portão fechando
            }

        }
        else if(boss.GetComponent<Character_Manager>().healthPoints <= 0)  // Se boss morreu
        {
            // Move para ponto de destino B
            transform.position = Vector2.MoveTowards(transform.position, pointB.position, speed * Time.deltaTime);

            // Quando estiver perto, destrava portão e marca boss como morto
            if (Vector2.Distance(transform.position, pointB.position) < 0.1f)
            {
                // Afterwards the first branch stays closed because bossKilled is true, and the
                // second keeps holding the gate at pointB.
                isLocked = false;   // Libera o portão
                bossKilled = true;  // Marca que boss morreu
            }
        }
    }

    // Verifica choque com jogador
    private void OnTriggerEnter2D(Collider2D collision)   
    {
        if (collision.CompareTag("Player"))  // Verifica se foi o player que colidiu com o portão
        {
            // Touching the gate kills the player outright whatever health remained, and the
            // displayed heart count is forced to match.
            player.GetComponent<Character_Manager>().healthPoints = 0;  // Zera a vida do player
            player.GetComponent<Hero_Controller>().Death();   // Aciona método Death do script Hero_Controller
            heartText.text = "0";    // Muda o valor da sua vida que está em texto
        }
    }
}
