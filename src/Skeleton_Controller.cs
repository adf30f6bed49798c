/*
 * Patrols a skeleton along a platform and attacks when the player enters its attack box. It turns
 * where a downward ray on either side finds no ground. FixedUpdate checks edges, sets velocity and
 * adjusts mass, while Update checks death and attack. Attack turns the skeleton toward the player,
 * plays Attack and holds speed at 0 until the player leaves the box. No new decision is made while
 * the Attack state is playing. At zero health the skeleton stops and loses gravity and its
 * collider, and 0.4 seconds later the archer object is activated.
 */
using UnityEngine;

public class Skeleton_Controller : MonoBehaviour
{
    [Header("Variables")]
    private float speed = 1.5f;
    private bool facingRight = true;
    private float direction = 1;

    [Header("Components")]
    private RaycastHit2D checkRight;
    private RaycastHit2D checkLeft;
    private Collider2D contactPlayer;
    private Collider2D contactAttack;
    [SerializeField] private LayerMask wallSide;
    [SerializeField] private LayerMask playerLayer;
    [SerializeField] private Rigidbody2D skeletonRb2d;
    [SerializeField] private Animator skeletonAnim;

    [Header("Vectors")]
    [SerializeField] private Vector2 offsetRight;
    [SerializeField] private Vector2 offsetLeft;
    [SerializeField] private Vector2 boxSize;
    [SerializeField] private Vector2 boxSizeAttack;
    private GameObject player;


    [Header("Others")]
    [SerializeField] private GameObject archer;
    [SerializeField] private AudioClip deathAudio;
    
    //Inicialização
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    //Execução independente
    private void FixedUpdate()
    {
        CheckWall();
        Movement();
        ContactPlayer();
    }

    //Alterações a cada frame
    private void Update()
    {
        Death();
        Attack();
    }

    //Movimentação/ Movement
    private void Movement()
    {
        skeletonRb2d.velocity = new Vector2(speed * direction, skeletonRb2d.velocity.y);
    }

    //Check Wall
    private void CheckWall()
    {
        // A miss on the right sets direction to -1, and the left check then sets 1 on a miss, so
        // the left side wins if both rays miss.
        checkRight = Physics2D.Raycast(new Vector2(transform.position.x + offsetRight.x, transform.position.y + offsetRight.y), Vector2.down, 1, wallSide);
        Debug.DrawRay(new Vector2(transform.position.x + offsetRight.x, transform.position.y + offsetRight.y), Vector2.down, Color.green);
        if(checkRight.collider == null)
        {
            direction = -1;
        }

        checkLeft = Physics2D.Raycast(new Vector2(transform.position.x + offsetLeft.x, transform.position.y + offsetLeft.y), Vector2.down, 1, wallSide);
        Debug.DrawRay(new Vector2(transform.position.x + offsetLeft.x, transform.position.y + offsetLeft.y), Vector2.down, Color.green);
        if (checkLeft.collider == null)
        {
            direction = 1;
        }

        if((facingRight == false && direction == 1) || (facingRight == true && direction == -1))
        {
            Flip();
        }

    }
    //Flip
    private void Flip()
    {
        facingRight = !facingRight;
        transform.Rotate(0f, 180f, 0);
    }
    //Contact to push player or not
    private void ContactPlayer()
    {
        // Raising mass to 100 while the player overlaps boxSize makes the skeleton hard for the
        // player to push. Mass drops back to 1 otherwise.
        contactPlayer = Physics2D.OverlapBox(transform.position, boxSize, 0, playerLayer);
        if (contactPlayer)
        {
            skeletonRb2d.mass = 100;
        }
        else if (!contactPlayer)
        {
            skeletonRb2d.mass = 1;
        }
    }

    //Attack
    private void Attack()
    {
        // The attack box is centred on the skeleton with no offset. Its result is used only when
        // the current layer-0 state is not Attack, so a running attack finishes before the
        // skeleton retargets.
        contactAttack = Physics2D.OverlapBox(transform.position, boxSizeAttack, 0, playerLayer);
        //Block attack time
        if(skeletonAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
        {
            
        }
        else
        {
            if (contactAttack)
            {
                // When the player's x equals the skeleton's exactly, neither branch runs and the
                // facing is kept, but Attack still plays.
                if (player.transform.position.x < transform.position.x)
                {
                    direction = -1;
                    if ((facingRight == false && direction == 1) || (facingRight == true && direction == -1))
                    {
                        Flip();
                    }
                }
                else if (player.transform.position.x > transform.position.x)
                {
                    direction = 1;
                    if ((facingRight == false && direction == 1) || (facingRight == true && direction == -1))
                    {
                        Flip();
                    }
                }
                skeletonAnim.Play("Attack");
                // With speed at 0, Movement holds the skeleton still horizontally while keeping
                // its vertical velocity.
                speed = 0;
            }
            else
            {
                speed = 1.5f;
            }
        }
    }

    //OnDraw Gizmos
    private void OnDrawGizmosSelected()
    {
        // When the object is selected in the editor, yellow shows the push box and red shows the
        // attack box, both centred on the skeleton.
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, boxSize);

        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, boxSizeAttack);
    }

    //Morte/Death
    private void Death()
    {
        if(GetComponent<Character_Manager>().healthPoints <= 0)
        {
            // Disabling the component stops Update and FixedUpdate, so the death branch does not
            // repeat. The Invoke below still fires afterwards.
            enabled = false;
            GetComponent<CapsuleCollider2D>().enabled = false;
            skeletonRb2d.gravityScale = 0;
            skeletonRb2d.velocity = Vector2.zero;
            // The skeleton object itself is not destroyed here.
            Invoke("InvokeArcher", 0.4f);
        }
    }
    //Invoke Archer no local do Dead
    private void InvokeArcher()
    {
        archer.gameObject.SetActive(true);
    }

    private void AudioDeath()
    {
        // Plays deathAudio at half volume on the skeleton's own AudioSource.
        GetComponent<AudioSource>().PlayOneShot(deathAudio, 0.5f);
    }
}
