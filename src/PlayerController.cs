using UnityEngine;

/// <summary>
/// Moves the hero by writing to the transform every frame. Only Jump goes through the Rigidbody2D.
/// </summary>
public class PlayerController : MonoBehaviour
{ 
    public float walkSpeed = 12.5f; //Velocidade de movimento para caminhar (unidades por segundo)
    public float runSpeed = 150f; //Velocidade de movimento para correr (unidades por segundo)
    public float forca = 5;     // Força do pulo

    private float movement; //Movimento em x

    private SpriteRenderer sr; //Criando sprite

    public Animator anim; //Criando var animator do player

    private Rigidbody2D rb;


    public bool isGround; //Player está no chão
    
    //No startup súbito do jogo
    private void Start()
    {
        sr = GetComponent<SpriteRenderer>(); //Pega o componente de sprite
        anim = GetComponent<Animator>(); //Pega o componente de animator
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        //Pega o movimento em tempo real - esquerda, direita, parado
        movement = Input.GetAxisRaw("Horizontal");
        //Variação de movimentação em eixo, conforme é pressionado ou a direção definida
        transform.position += new Vector3(movement * walkSpeed * Time.deltaTime, 0f, 0f);

        // Walk runs before Attack, so on still frames Attack's isWalking=false is the last value
        // written.
        Walk(); //Método que faz andar    
        Run(); //Método que faz correr
        Attack(); //Método que ataca
        Jump(); //Método que faz pular

    }

    private void Walk(){

        //Se o movimento for maior que zero, vira o sprite para direita
        if (movement > 0){
            sr.flipX = false;
            anim.SetBool("isWalking", true);
        }else if (movement < 0){  //se o movimento for menor que zero, vira o sprite para esquerda
            sr.flipX = true;
            anim.SetBool("isWalking", true);
        } else{
            anim.SetBool("isWalking", false); //Desativa o estado de andando para puder acessar o estado parado
        }
    }

    private void Run(){

        //Se a tecla Ctrl esquerda for pressionada, o player corre
        if (movement != 0 && Input.GetKey(KeyCode.LeftControl))
        {
            // This is added on top of the walk step already applied this frame, so running moves
            // movement * (12.5 + 150) units per second.
            transform.position += new Vector3(movement * runSpeed * Time.deltaTime, 0f, 0f); //Ajusta a velocidade de corrida
            anim.SetBool("isRunning", true);
        }
        else
        {
            anim.SetBool("isRunning", false);
        }
    }

    private void Attack(){

        //Se a tecla espaço permanecer pressionada e o movimento for igual a zero
        if (Input.GetKey(KeyCode.Space) && movement == 0){

            anim.SetBool("isAttacking", true);
            anim.SetBool("isWalking", false);
        }

        //Quando a tecla espaço é solta, parado ou em movimento
        if (Input.GetKeyUp(KeyCode.Space)){

            anim.SetBool("isAttacking", false);
            anim.SetBool("isWalking", false);
        }
    }

    private void Jump(){

        // isGround is cleared right away, so a second press before the collision exit callback
        // cannot add another impulse.
        if (Input.GetKeyDown(KeyCode.UpArrow) == true && isGround){
            // One impulse: forca is the upward velocity change for a body of mass 1.
            rb.AddForce(transform.up * forca, ForceMode2D.Impulse); //Soma a força atual com o valor da força * vetores da Y
            isGround = false;
        }

    }


    //Colisão
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Ground contact is found only by the "Ground" tag, and it also drives the isJumping
        // animation.
        if (collision.gameObject.tag == "Ground"){
            isGround = true;
            anim.SetBool("isJumping", false);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Walking off a ledge also lands here, so isJumping turns on without any jump key.
        if (collision.gameObject.tag == "Ground"){
            isGround = false;
            anim.SetBool("isJumping", true);
        }
    }
    

}
