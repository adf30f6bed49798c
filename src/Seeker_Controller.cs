/*
 * Chases the player along x while the player is inside a box around the seeker, stops and attacks
 * while the player is inside a circle, and shuts itself down on death. SeePlayer and Attack run in
 * that order each physics step, so movement is decided by the previous step's circle result. Death
 * runs in Update and sets isDead, which SeekerTrigger reads to wake the next seeker.
 */
using UnityEngine;

public class Seeker_Controller : MonoBehaviour
{
    [Header("Components")]
    [SerializeField] private Animator seekerAnim;
    [SerializeField] private SpriteRenderer seekerSR;
    [SerializeField] private Rigidbody2D seekerRB;
    [SerializeField] private CapsuleCollider2D seekerCC;
    [SerializeField] private LayerMask playerLayer;
    [SerializeField] private Vector2 boxSize;
    private Collider2D seePlayer;
    private Collider2D seekerAttack;
    private GameObject player;
    private int direction = 1;
    [Header("Variables")]
    [SerializeField] private float speed;
    [SerializeField] private float radiusAttack;
    private bool canMove;
    public bool isDead;

    /// <summary>
    /// Runs each time the component is enabled, which includes the moment SeekerTrigger switches it
    /// on, and starts the spawn animation.
    /// </summary>
    private void OnEnable()
    {
        seekerAnim.SetBool("canSpawn", true);
    }
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        canMove = true;
    }
    private void Update()
    {
        Death();
    }
    private void FixedUpdate()
    {
        SeePlayer();
        Attack();
    }
    public void SeePlayer()
    {
        seePlayer = Physics2D.OverlapBox(transform.position, boxSize, 0, playerLayer);
        // seekerAttack still holds the last step's circle result, because Attack runs after this
        // method.
        if (seePlayer && !seekerAttack)
        {
            seekerAnim.SetBool("canWalk", seePlayer);
            Movement();

            #region Look to destiny
            // direction is either +1 or -1 and multiplies speed in Movement. The 180 degree turn
            // on y mirrors the seeker, and equal x keeps the previous direction.
            if (transform.position.x > player.transform.position.x)
            {
                direction = -1;
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else if (transform.position.x < player.transform.position.x)
            {
                direction = 1;
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
            #endregion
        }
        else
        {
            seekerRB.velocity = Vector2.zero;
            seekerAnim.SetBool("canWalk", seePlayer);
        }
    }
    void Movement()
    {
       // canMove is cleared while the Attack state plays, and set again only when the player
       // leaves the attack circle.
       if (canMove)
        {
            seekerRB.velocity = new Vector2(speed * direction, seekerRB.velocity.y);
        }
    }
    void Attack()
    {
        seekerAttack = Physics2D.OverlapCircle(transform.position, radiusAttack, playerLayer);
        if (seekerAttack)
        {
            seekerAnim.SetBool("canAttack", seekerAttack);
        }
        else
        {
            seekerAnim.SetBool("canAttack", seekerAttack);
            canMove = true;
        }
        // Being in the Attack state on layer 0 overrides the rest: walking and motion stop for as
        // long as the state plays.
        if (seekerAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
        {
            seekerAnim.SetBool("canWalk", false);
            canMove = false;
            seekerRB.velocity = Vector2.zero;
        }
    }
    void Death()
    {
        if (GetComponent<Character_Manager>().healthPoints <= 0)
        {
            // Disabling the component stops Update and FixedUpdate, so this runs once. Gravity and
            // the collider are switched off so the body stays where it died, and it drops to
            // sorting order 0.
            enabled = false;
            seekerRB.gravityScale = 0;
            seekerCC.enabled = false;
            isDead = true;
            seekerSR.sortingOrder = 0;
        }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, boxSize);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radiusAttack);
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            // Mass 100 during contact makes the seeker hard for the player to push, and it goes
            // back to 1 when contact ends.
            seekerRB.mass = 100;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            seekerRB.mass = 1;
        }
    }
}
