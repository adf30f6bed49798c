using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hero driven by Rigidbody2D velocity: movement and dash run in FixedUpdate, input-driven attack,
/// jump, health and scene checks run in Update.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class Hero_Controller : MonoBehaviour
{
    [Header("General")]
    public Rigidbody2D rb2D;                   // Componetente da forca fisica do Hero
    public Vector2 vel;                        // Receber a velocidade do Rigidbody
    public float speed = 2;
    public Animator heroAnimator;              // Animacoes do Hero
    public Transform skin;                     // Imagens com a aparenca do Hero
    public Transform hit;                      // Area de ataque

    [Header("AudioClips")]
    public AudioSource audioSource;            // Componetente do aúdio
    public AudioClip hurtDamageSound;          // Sons dos efeitos do personagem
    public AudioClip gameOverSound;            // Som do game over
    public AudioClip deathSound;               // Som da morte dos cranios
    public AudioClip addLifeSound;             // Coração
    public Transform camPlayer;                // Camera do player
    private GameObject miniBossCam;            // Camera do mini boss

    [Header("Movement")]
    public bool move;                         // Ativar a movimento do hero no entorno
    public float movX;                        // Receber direcao do movimento, e aprender com ela a direção da escala de imagem para mudança visual

    [Header("Attack")]
    public int comboAttack;                   // Contar os tipo de ataque
    public float comboTime;                   // Contar o tempo entre os ataques

    [Header("Dash")]
    public float dashTime;                    // Cooldown do dash 
    public bool canDash;                      // Liberar o dash através de contato com o chão

    [Header("Jump")]
    public bool jump;                         // Verificacão para pular
    private bool physicJump;                  // Contato com o chão
    public float jumpForce;                   // Força do pulo para o eixo y  
    private Vector3 enterPos;                 // Picar a poosicao que ele entrou no contato com o chão
    private Vector3 exitPos;                  // Picar a poosicao que ele saiu no contato com o chão
    public Transform floorCollider;           // Objeto vazio para  medir a distância de contato com o chão
    public LayerMask floorLayer;              // Camada que vai indicar quem representa o chão

    [Header("HUD")]
    public Text heartText;                    // Contador de vida
    public Transform heartIcon;               // Icone de coracao
    /// <summary>
    /// HurtPlayer compares the health against it to pick the hurt or heal sound, then resyncs it.
    /// </summary>
    private int lastHealth;                   // Captar os tipos de dano

    public float falling;                     // Calculo da queda
    public float stopTime;                    // Contador de tempo do player ficar parado

    [SerializeField]
    private Material litMaterial;
    [SerializeField]
    private string currentLevel;

    // Start is called before the first frame update
    void Start()
    {
        // Death stops the AudioSource on this object when it is still there; it stays behind in
        // Level1 when the hero moves on.
        miniBossCam = GameObject.Find("MiniBossCamPos");                  // Pegar a camera do mini boss na cena
        audioSource = GetComponent<AudioSource>();                        // Pegar a referencia do componente AudioSource
        rb2D = GetComponent<Rigidbody2D>();                               // Pegar a referencia do componente Rigidbody2D
        lastHealth = GetComponent<Character_Manager>().healthPoints;      // Captar a vida inicial na cena
        move = true;
        jump = true;
        currentLevel = SceneManager.GetActiveScene().name;
        // The hero survives scene loads; SceneLevel then moves it to the new scene's spawn point.
        DontDestroyOnLoad(transform.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        Attack();
        // Death runs before HurtPlayer so the final hit still plays the hurt sound on the same
        // frame the hero is disabled.
        Death();
        HurtPlayer();
        Jump();
        CountLife();
        CountStop();
        SceneLevel();
    }

    private void FixedUpdate()
    {
        if (move)
        {
            Movement();
        }

        Dash();
    }

    // Movimentacao do personagem
    private void Movement()
    {

        // While the current attack state plays, horizontal velocity is zeroed and input is
        // ignored; vertical velocity is kept so gravity still acts.
        if (heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("Attack" + comboAttack))
        {
            // Liberar o player somente no ataque correto
            rb2D.velocity = new Vector2(movX * 0, rb2D.velocity.y);
            return;
        }

        if (move)
        {
            movX = Input.GetAxisRaw("Horizontal");                        // Pegar o intem do input correspondete a setas e aplicar na variavel
            vel = new Vector2(movX * speed, rb2D.velocity.y);             // Adiquirir a velocidade das setas combinando com a velocidade Y

            if (movX != 0)                                                // Aplica a posição da escala x para inverter a imagem
            {
                skin.localScale = new Vector3(movX, 1, 1);
                heroAnimator.SetBool("isRun", true);
            }
            else
            {
                heroAnimator.SetBool("isRun", false);
            }

            // Walking velocity is applied only once more than 0.5 s has passed since the last
            // dash, so it does not overwrite the dash force early.
            if (dashTime > 0.5) { rb2D.velocity = vel; }                  // Receber a velocidade do vetor2 na variavel
        }

    }
    // Func
    private void Attack()
    {
        // comboTime drives both the 0.3 s minimum between presses and the 0.55 s reset of the
        // combo.
        comboTime += Time.deltaTime;                                      // Contador de tempo

        if (Input.GetButtonDown("Fire1") && comboTime > 0.3f)             // Troca de animações apertando o botao
        {
            // Cycles 1, 2, 1, 2; a reset to 0 after a pause makes the next press start at Attack1
            // again.
            comboAttack++;
            if (comboAttack > 2)
            {
                comboAttack = 1;
            }
            comboTime = 0.0f;
            skin.GetComponent<Animator>().Play("Attack" + comboAttack, -1);
        }

        // Example: pressing at 0.35 s continues the combo, while waiting 0.6 s resets it so the
        // next press plays Attack1.
        if (comboTime >= 0.55) { comboAttack = 0; }

    }
    // Func
    public void Death()
    {
        if (GetComponent<Character_Manager>().healthPoints <= 0)          // Verificar se a vida na cena é igual a 0
        {
            // Disabling the script stops Update and FixedUpdate, so the death sounds play only
            // once.
            enabled = false;
            rb2D.simulated = false;
            gameObject.tag = "DeadPlayer";                                // Retirar a colisão com os itens ataque
            // Layer 0 and the "DeadPlayer" tag take the corpse out of enemy and attack checks.
            gameObject.layer = 0;
            heartIcon.GetComponent<Animator>().Play("NoHeart");
            audioSource.PlayOneShot(deathSound, 0.1f);
            audioSource.PlayOneShot(gameOverSound, 0.8f);
            camPlayer.GetComponent<AudioSource>().Stop();
            if (miniBossCam) { miniBossCam.GetComponent<AudioSource>().Stop(); }
        }

    }
    // Func
    public void HurtPlayer()
    {
        // Any health drop plays the hurt sound once, then lastHealth is lowered so the next frame
        // does not repeat it.
        if (GetComponent<Character_Manager>().healthPoints < lastHealth)  // Verifica se a vida atual é menor que a anterior
        {
            lastHealth = GetComponent<Character_Manager>().healthPoints;  // Atualiza com a vida atual 
            audioSource.PlayOneShot(hurtDamageSound, 0.1f);               // Toca o som de dano
        }
        else if (GetComponent<Character_Manager>().healthPoints > lastHealth)  // Verifica se a vida atual é maior que a anterior
        {
            lastHealth = GetComponent<Character_Manager>().healthPoints;  // Atualiza com a vida atual
            audioSource.PlayOneShot(addLifeSound, 0.4f);                  // Toca o som de coração
        }
    }
    // Func
    private void Dash()
    {

        if (skin.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attack" + comboAttack))
        {
            // Não permite o player correr, quando o ataque ativo
            return;
        }

        // The timer pauses during attacks, so attacking delays the dash cooldown.
        dashTime += Time.deltaTime;                                       // Contador de tempo

        // Dash needs ground contact (canDash) and more than 1 s since the last dash; holding Shift
        // is enough, no new press is needed.
        if (canDash && Input.GetKey(KeyCode.LeftShift) && dashTime > 1.0f)  // Verificacao do dash 
        {
            dashTime = 0f;
            skin.GetComponent<Animator>().Play("Dash");
            rb2D.velocity = Vector2.zero;
            // Force direction comes from the skin's x scale, which Movement sets to -1 or 1.
            rb2D.AddForce(new Vector3(skin.localScale.x * 475, 0));
        }

    }
    //Func
    private void Jump()
    {
        if (skin.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Dash"))
        {
            // Não permite o player pular, quando o dash ativo
            return;
        }

        if (jump)
        {
            // Captar uma area dentro do contato do personagem com o chão e verificar se existe contato, caso tenha aplica a força em cima
            physicJump = Physics2D.OverlapCircle(floorCollider.position, 0.1f, floorLayer);
            if (physicJump && Input.GetButtonDown("Jump"))
            {
                // Velocity is cleared first so the impulse gives the same height whether falling
                // or rising.
                rb2D.velocity = Vector2.zero;
                rb2D.AddForce(new Vector2(0f, jumpForce), ForceMode2D.Impulse);
            }
        }
    }
    // Colisao do player com o chao e posicoes de entrada e saida e da lista 
    private void OnCollisionEnter2D(Collision2D jumpCheck)
    {
        if (jumpCheck.collider.CompareTag("Ground"))
        {
            heroAnimator.SetBool("isJump", false);
            enterPos = transform.position;
            canDash = true;
            jump = true;

            // Calculo para captar altura de queda do player e aplicar o dano
            if (exitPos.y - enterPos.y > 10)
            {
                GetComponent<Character_Manager>().EnemyDamage(hit.GetComponent<Attack_Collider>().hitPoint);
            }

        }
    }
    private void OnCollisionExit2D(Collision2D jumpCheck)
    {
        if (jumpCheck.collider.CompareTag("Ground"))
        {
            // Nao deixa ele correr no ar, e imprede o pulo de existir e ainda capta as posicoes de sai
            heroAnimator.SetBool("isJump", true);
            // Recorded on every ground exit, including walking off a ledge, so the fall height
            // counts from the last contact point.
            exitPos = transform.position;
            canDash = false;
            jump = false;
        }
    }
    // Func
    public void CountLife()
    {
        // Verificar se a vida esta menor que 0, caso sim altera a vida na tela para não aparecer negativo
        if (skin.GetComponentInParent<Character_Manager>().healthPoints < 0)
        {
            // Health is clamped in the shared Character_Manager itself, not only in the display.
            skin.GetComponentInParent<Character_Manager>().healthPoints = 0;
        }

        heartText.text = skin.GetComponentInParent<Character_Manager>().healthPoints.ToString();
    }

    private void CountStop()
    {
        // Exact comparison: stopTime grows only while velocity is exactly zero.
        if (rb2D.velocity == Vector2.zero)
        {
            stopTime += Time.deltaTime;
        }
        else
        {
            stopTime = 0;
        }
    }
    // Parar o personagem em alguns momentos
    public void StopPlayer()
    {
        move = false;
        jump = false;
        canDash = false;
    }

    public void MovePlayer()
    {
        move = true;
        jump = true;
        canDash = true;
    }

    private void SceneLevel()
    {
        // Compares against the scene seen last frame; a scene named differently triggers exactly
        // one respawn move.
        if (!currentLevel.Equals(SceneManager.GetActiveScene().name))
        {
            currentLevel = SceneManager.GetActiveScene().name;
            // Each loaded level needs an object tagged "SpawnScene" or this throws.
            transform.position = GameObject.FindGameObjectWithTag("SpawnScene").transform.position;
        }
    }

}
