/*
 * Flies a projectile along its own right axis at fireballSpeed on each physics step, and destroys
 * it after lifeTimeFireball seconds. On touching the player it deals 1 damage, stops, plays the
 * Explosion animation and schedules destruction 0.3 seconds later. The lifetime Invoke is still
 * pending at that point, so whichever Invoke fires first destroys the object.
 */
using UnityEngine;

public class Fireball_Worm : MonoBehaviour
{
    [Header("Variaveis")]
    [SerializeField] private float fireballSpeed;
    [SerializeField] private float lifeTimeFireball;

    [Header("Componentes")]
    [SerializeField] private Rigidbody2D fireballRb;
    [SerializeField] private Animator fireballAnim;
    private GameObject player;
    private readonly int hitPoint = 1;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        Invoke("DestroyFireball", lifeTimeFireball);
    }

    private void FixedUpdate()
    {
        Move();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //Movimentação
    private void Move()
    {
        // transform.right follows the object's rotation, so the rotation it spawns with sets its
        // flight direction.
        fireballRb.velocity = transform.right * fireballSpeed;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            player.GetComponent<Character_Manager>().EnemyDamage(hitPoint);
            fireballRb.velocity = Vector2.zero;
            fireballSpeed = 0;                     // Move keeps it still from the next step on
            fireballAnim.Play("Explosion");        
            Invoke("DestroyFireball", 0.3f);
        }
    }

    private void DestroyFireball()
    {
        Destroy(this.gameObject);
    }
}
