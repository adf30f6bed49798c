/*
 * Moves a platform down while the player is on it. Each physics step tests a player-layer box and
 * a wall-layer box centred on the platform. While the player box hits, speed ramps toward -1.8
 * and, after 0.3 s of total contact, becomes the vertical velocity. Until the wall box also hits,
 * StopPlayer is queued to freeze the hero. When it hits, the platform stops, sets moveCam,
 * dissolves and gives movement back.
 */
using UnityEngine;

public class L3_Platform : MonoBehaviour
{
    [Header("Variables")]
    [SerializeField]public float speed;
    public bool moveCam;
    [Header("Components")]
    [SerializeField] private Vector2 boxSize;
    [SerializeField] private Vector2 stopSize;
    [SerializeField] private LayerMask playerLayer;
    [SerializeField] private LayerMask wallLayer;
    [SerializeField] private Rigidbody2D platformRB;
    [SerializeField] private Animator platformAnim;

    private GameObject player;
    Collider2D activePlatform;
    Collider2D stopPlatform;
    float timeToMove;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    private void FixedUpdate()
    {
        Movement();
        
    }
    void Movement()
    {
        activePlatform = Physics2D.OverlapBox(transform.position, boxSize, 0, playerLayer);
        stopPlatform = Physics2D.OverlapBox(transform.position, stopSize, 0, wallLayer);

        if (activePlatform)
        {            
            timeToMove += (Time.deltaTime);    
            // speed falls by 2 per second of contact and is clamped at -1.8, so from 0 it reaches
            // the cap after 0.9 s.
            speed -= (Time.deltaTime * 2);
            if (speed <= -1.8f)
            {
                speed = -1.8f;
            }
            // Only the next line depends on this check; timeToMove is never reset, so after the
            // first 0.3 s of contact any later contact moves the platform at once.
            if (timeToMove >= 0.3f)
            platformRB.velocity = new Vector2(platformRB.velocity.x, speed);

            if (stopPlatform)
            {            
                // At the wall, speed is zeroed and the platform stops, the dissolve clip plays and
                // player control returns.
                speed = 0;
                platformRB.velocity = new Vector2(platformRB.velocity.x, speed);
                moveCam = true;
                platformAnim.Play("Dissolve");
                MovePlayer();
            }
            else
            {
                // Queued on every physics step while the player rides and the wall is not reached,
                // so StopPlayer runs repeatedly, each call 0.15 s later.
                Invoke("StopPlayer", 0.15f);
            }
        }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, boxSize);
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, stopSize);
    }
    /// <summary>
    /// Gives control back to the hero and disables this component, which ends the FixedUpdate
    /// checks.
    /// </summary>
    void DisabledBoxes()
    {
        player.GetComponent<Hero_Controller>().MovePlayer();
        enabled = false;
    }
    void StopPlayer()
    {
        player.GetComponent<Hero_Controller>().StopPlayer();
        // movX times 0 is always 0, so this clears the hero's horizontal velocity and keeps its
        // vertical one.
        player.GetComponent<Hero_Controller>().rb2D.velocity = new Vector2(player.GetComponent<Hero_Controller>().movX * 0, player.GetComponent<Hero_Controller>().rb2D.velocity.y);
        player.GetComponent<Hero_Controller>().heroAnimator.SetBool("isRun", false);
    }
    void MovePlayer()
    {
        player.GetComponent<Hero_Controller>().MovePlayer();
        player.GetComponent<Hero_Controller>().rb2D.velocity = player.GetComponent<Hero_Controller>().vel;
    }
}
