using UnityEngine;

public class ArcherArcane_Controller : MonoBehaviour
{
    /// <summary>
    /// Holds the opposite sign of facing: a player on the right gives -1, so a roll moves away from
    /// the player.
    /// </summary>
    private float direction = 1f; // Virar sprite

    [Header("Variables")]

    [SerializeField]
    private GameObject disableRange;
    private GameObject player; //Player

    [SerializeField]
    private float rollForce; // Força de impulso na roll
    private Collider2D colliderBox; // Parte de baixo do corpo
    private Collider2D colliderBoxTop; // Parte de cima do corpo


    [Header("Vectors")]

    public Vector2 offsetUp; //Área para a colisão do player acima do corpo
    public Vector2 offsetBox; //Área para a colisão do player
    public Vector2 boxSizeBottom; // Área de cima do corpo
    public Vector2 boxSizeTop;  //Área tamanho da caixa

    [Header("Componentes")]

    [SerializeField]
    private LayerMask playerLayer; //Layer do player

    [SerializeField]
    private Rigidbody2D arcaneRb;

     [SerializeField]
    private Animator arcaneAnim; // Animator do arqueiro arcano

    [SerializeField]
    private AudioSource audioSource;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

  
    void Update()
    {
        // Death runs first, and on the frame it disables this script the sprite and contact checks
        // still run once.
        Death();
        MoveSprite();
        PlayerContact();
    }

    //Movimentação do sprite, vira de acordo com a posição do player
    private void MoveSprite(){

        // Equal x leaves both facing and direction unchanged.
        if (player.transform.position.x > transform.position.x){
            transform.eulerAngles = new Vector3(0, 0, 0);
            direction = -1f;
               
        }else if (player.transform.position.x < transform.position.x){
            transform.eulerAngles = new Vector3(0, 180, 0);
            direction = 1f;

        }
        
    }

    /// <summary>
    /// Effectively runs once, since disabling the script stops Update; the death sound starts on
    /// that frame only.
    /// </summary>
    private void Death(){

        if (GetComponent<Character_Manager>().healthPoints <= 0){

            audioSource.Play();

            GetComponent<CapsuleCollider2D>().enabled = false;
            disableRange.GetComponent<CapsuleCollider2D>().enabled = false; 
          
            // Gravity is zeroed along with the colliders so the body does not drop away once they
            // are off.
            arcaneRb.gravityScale = 0;
            enabled = false;

        }

    }

    //Contato com o player
    private void PlayerContact() {
        
        // With the player overlapping the lower box, mass 100 makes the archer hard to push.
        // Otherwise mass returns to 1.
        colliderBox = Physics2D.OverlapBox(new Vector2(transform.position.x + offsetBox.x, transform.position.y + offsetBox.y), boxSizeBottom, 0f, playerLayer);

        if(colliderBox){
            arcaneRb.mass = 100;
        }else{
            arcaneRb.mass = 1;
        }

        colliderBoxTop = Physics2D.OverlapBox(new Vector2(transform.position.x + offsetUp.x, transform.position.y + offsetUp.y), boxSizeTop, 0f, playerLayer);

        if(colliderBoxTop){

            // A player collider not tagged Attack in the upper box triggers a horizontal roll that
            // keeps the current vertical velocity.
            if(!colliderBoxTop.CompareTag("Attack")){
                arcaneAnim.Play("Roll");
                arcaneRb.velocity = new Vector2(rollForce * direction, arcaneRb.velocity.y);
            }
        }


    }

    //Desenha a área de ataque
    private void OnDrawGizmosSelected(){
        
        // These boxes must match the ones used in PlayerContact to be useful.
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(new Vector2(transform.position.x + offsetBox.x, transform.position.y + offsetBox.y), boxSizeBottom);

        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(new Vector2(transform.position.x + offsetUp.x, transform.position.y + offsetUp.y), boxSizeTop);
    }

}
