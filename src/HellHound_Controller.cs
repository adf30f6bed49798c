/*
 * Patrols a hound left and right along a platform. It turns when a downward ray at either side's
 * offset stops finding anything on the wallSide layer. Update checks for death and edges each
 * frame, and FixedUpdate drives the velocity while canMove is true. Attack, when called, switches
 * to the Run animation and raises speed to 6. Touching the player deals 1 damage. At zero health
 * the hound removes its range object, disables itself and its collider, and is destroyed 0.7
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HellHound_Controller : MonoBehaviour
{
    public int direction = 1;
    private GameObject player;
    private bool canMove = true;
    private readonly int hitPoint = 1;
    private RaycastHit2D rightSide;
    private RaycastHit2D leftSide;
    private bool facingLeft = false;
    public int maxHP;

    private float animIdleTime = 0;

    [Header("Componentes")]
    public Rigidbody2D houndRb;
    public Animator animHound;
    public GameObject range;

    [Header("Movimento")]
    [SerializeField]
    public float speed;

    [Header("Raycast")]
    public Vector2 offsetRight;
    public Vector2 offsetLeft;
    public LayerMask wallSide;

    //Inicializações
    private void Start() 
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    //Alteração por frame/By Frame change
    private void Update() 
    { 
        Death();
        CheckWall();
    }
    //Alteração fixa/ Fixed change
    private void FixedUpdate() 
    {
        if(canMove == true)
        {
            Movement();
        }
    }
    //Movimento facing/ Movement Facing
    private void Movement()
    {
        houndRb.velocity = new Vector2(speed * direction, houndRb.velocity.y);
    }
    //Checar se tem barreira nos lados
    private void CheckWall() 
    {
        // Each ray is one unit long. A miss on the right side means there is no ground there, so
        // the direction turns to -1.
        rightSide = Physics2D.Raycast(new Vector2(transform.position.x + offsetRight.x, transform.position.y + offsetRight.y), Vector2.down, 1, wallSide);
        Debug.DrawRay(new Vector2(transform.position.x + offsetRight.x, transform.position.y + offsetRight.y), Vector2.down, Color.green);
        if(rightSide.collider == null)
        {
            direction = -1;
        }

        // The left check runs second, so if both rays miss in the same frame the hound ends up
        // heading right.
        leftSide = Physics2D.Raycast(new Vector2(transform.position.x + offsetLeft.x, transform.position.y + offsetLeft.y), Vector2.down, 1, wallSide);
        Debug.DrawRay(new Vector2(transform.position.x + offsetLeft.x, transform.position.y + offsetLeft.y), Vector2.down, Color.green);
        if(leftSide.collider == null)
        {
            direction = 1;
        }

        // Flip runs only when facingLeft and direction disagree, so the hound turns once per
        // change rather than every frame.
        if((facingLeft == true && direction == 1) || (facingLeft == false && direction == -1))
        {
            Flip();
        }

    }

    //Flip
    private void Flip()
    {
        facingLeft = !facingLeft;
        transform.Rotate(0f, 180f, 0);
    }

    //Attack
    public void Attack()
    {
        animHound.Play("Run");
        speed = 6;
    }

    //Morte/ Death
    private void Death()
    {
        if(GetComponent<Character_Manager>().healthPoints <= 0)
        {
            Destroy(range.gameObject);
            houndRb.gravityScale = 0;
            // Disabling this component stops Update and FixedUpdate, so Death does not run again.
            // The coroutine started below keeps running on the disabled MonoBehaviour.
            enabled = false;
            GetComponent<CapsuleCollider2D>().enabled = false;
            StartCoroutine("Destroy");
        }
    }

    //Delay to destroy
    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(0.7f);
        Destroy(this.gameObject);
    }

    //Collision/Colisão
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.CompareTag("Player"))
        {
            // Damage goes to the player object found in Start, not to the component on the
            // colliding object.
            player.GetComponent<Character_Manager>().EnemyDamage(hitPoint);
        }
    }
}
