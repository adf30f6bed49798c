/*
 * Patrols a worm along a platform. When the player is inside its attack box, the worm stops, faces
 * the player and replays the Attack animation at most once a second. FixedUpdate moves, looks for
 * the player and checks edges in that order, while Update checks death and sets mass from the push
 * box. Attack spawns a fireball at the position and rotation of fireballPosition, and
 * AudioFireball plays its sound. At zero health the worm disables its colliders and itself, plays
 * the death clip and is destroyed after 2 seconds.
 */
using UnityEngine;

public class Worm_Controller : MonoBehaviour
{
    [Header("Variáveis")]
    private float direction = 1;
    [SerializeField] private bool facingRight = true;
    [SerializeField] private float wormSpeed;
    [SerializeField] private float radiusCircleTop;
    private float attackTime;

    [Header("Componentes")]
    private RaycastHit2D contactRight;
    private RaycastHit2D contactLeft;
    private Collider2D contactPlayer;
    private Collider2D seePlayer;
    [SerializeField] private Vector2 offsetRight;
    [SerializeField] private Vector2 offsetLeft;
    [SerializeField] private Vector2 boxSize;
    [SerializeField] private Vector2 offsetBoxSize;
    [SerializeField] private Vector2 boxSizeAttack;
    [SerializeField] private LayerMask wallSide;
    [SerializeField] private LayerMask playerLayer;
    [SerializeField] private Animator wormAnim;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private Rigidbody2D wormRb;
    [SerializeField] private GameObject fireball;
    [SerializeField] private GameObject fireballPosition;
    [SerializeField] private CapsuleCollider2D contactTopCollider;
    private GameObject player;

    [Header("AudioClips")]
    [SerializeField] private AudioClip wormFireball;
    [SerializeField] private AudioClip wormDie;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }


    // Update is called once per frame
    void Update()
    {
        Death();
        ContactPlayer();       
    }

    private void FixedUpdate()
    {
        // SeePlayerToAttack zeroes the velocity Movement just set whenever the player is seen.
        // CheckWall runs last, so at a ledge it can override the direction chosen toward the
        // player.
        Movement();
        SeePlayerToAttack();
        CheckWall();
    }

    //Check-se tem Wall / Check if has Wall
    private void CheckWall()
    {
        // Each ray is one unit long. If both rays miss in the same step, the left check runs
        // second and sets direction to 1.
        contactRight = Physics2D.Raycast(new Vector2(transform.position.x + offsetRight.x, transform.position.y + offsetRight.y), Vector2.down, 1, wallSide);
        Debug.DrawRay(new Vector2(transform.position.x + offsetRight.x, transform.position.y + offsetRight.y), Vector2.down, Color.green);
        if (contactRight.collider == null)
        {
            direction = -1;
        }

        contactLeft = Physics2D.Raycast(new Vector2(transform.position.x + offsetLeft.x, transform.position.y + offsetLeft.y), Vector2.down, 1, wallSide);
        Debug.DrawRay(new Vector2(transform.position.x + offsetLeft.x, transform.position.y + offsetLeft.y), Vector2.down, Color.green);
        if (contactLeft.collider == null)
        {
            direction = 1;
        }

        if((facingRight == true && direction == -1) || (facingRight == false && direction == 1))
        {
            Flip();
        }

    }

    //Movimentação / Movement
    private void Movement()
    {
        wormRb.velocity = new Vector2(wormSpeed * direction, wormRb.velocity.y);
    }

    //Flip
    private void Flip()
    {
        facingRight = !facingRight;
        transform.Rotate(0f, 180f, 0);
    }

    //Morte / Death
    private void Death()
    {
        if(GetComponent<Character_Manager>().healthPoints <= 0)
        {
             GetComponent<CapsuleCollider2D>().enabled = false;
        // The separate top collider is switched off together with the body collider.
        contactTopCollider.enabled = false;
            wormRb.gravityScale = 0;
            wormRb.velocity = Vector2.zero;
            // Disabling the component stops Update, so the death clip plays once. The Invoke still
            // destroys the worm 2 seconds later.
            enabled = false;
            audioSource.PlayOneShot(wormDie, 0.1f);
            Invoke("DestroyWorm", 2f);
        }
    }

    //Add Force no Player caso ele toque no box/ Add Force in Player if he touches in box
    private void ContactPlayer()
    {
        // The push box is shifted by offsetBoxSize, unlike the attack box, which is centred on the
        // worm. Mass 100 while the player overlaps makes the worm hard to push.
        contactPlayer = Physics2D.OverlapBox(new Vector2(transform.position.x + offsetBoxSize.x, transform.position.y + offsetBoxSize.y), boxSize, 0, playerLayer);
        if (contactPlayer)
        {
            wormRb.mass = 100;
        }
        else if (!contactPlayer)
        {
            wormRb.mass = 1;
        }
    }

    //Gimzos
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(new Vector2(transform.position.x + offsetBoxSize.x, transform.position.y + offsetBoxSize.y), boxSize);

        Gizmos.color = Color.yellow;
        // Red is the offset push box and yellow is the centred attack box.
        Gizmos.DrawWireCube(transform.position, boxSizeAttack);
    }

    //Destroy
    private void DestroyWorm()
    {
        Destroy(this.gameObject);
    }

    //Attack
    private void Attack()
    {
        // The spawned fireball takes both its position and its rotation from the fireballPosition
        // object.
        Instantiate(fireball, fireballPosition.transform.position, fireballPosition.transform.rotation);
    }

    //ver se o Player está próximo / see if the Player is Closed
    private void SeePlayerToAttack()
    {
        seePlayer = Physics2D.OverlapBox(transform.position, boxSizeAttack, 0, playerLayer);
        // attackTime grows on every physics step whether or not the player is seen. If a second
        // has already passed, the first attack plays as soon as the player is spotted.
        attackTime += Time.deltaTime;
        if (seePlayer)
        {
            // When the x values are equal, neither branch runs and the facing is kept.
            if(player.transform.position.x > transform.position.x)
            {
                direction = 1;
                if ((facingRight == true && direction == -1) || (facingRight == false && direction == 1))
                {
                    Flip();
                }
            }
            else if(player.transform.position.x < transform.position.x)
            {
                direction = -1;
                if ((facingRight == true && direction == -1) || (facingRight == false && direction == 1))
                {
                    Flip();
                }
            }

            //Moviment
            wormRb.velocity = Vector2.zero;
            // The Attack animation replays only once attackTime reaches 1 second, then the timer
            // restarts from 0.
            if (attackTime >= 1)
            {
            wormAnim.Play("Attack");
            attackTime = 0;
            }
        }
        else if(!seePlayer)
        {
            Movement();
        }
    }

    private void AudioFireball()
    {
        // Plays the fireball clip at volume 0.2 on the assigned AudioSource.
        audioSource.PlayOneShot(wormFireball, 0.2f);
    }
}
