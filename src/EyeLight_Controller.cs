/*
 * Drives a floating eye that glides toward the object tagged PositionPlayer1, but only while the
 * player layer overlaps a circle of radius radiusAggro around it. At zero health it stops, turns
 * off its collider and audio, and destroys its glow.
 */
using UnityEngine;

public class EyeLight_Controller : MonoBehaviour
{
    GameObject playerPivot;

    public GameObject glowEye;

    //Velocidade
    [SerializeField]
    private float speed;

    //Raio de aggro
    private Collider2D aggroEye;

    [SerializeField]
    private float radiusAggro;

    //Camada do player
    [SerializeField]
    private LayerMask playerLayer;
 

   
    void Start()
    {
        playerPivot = GameObject.FindGameObjectWithTag("PositionPlayer1");
    }

  
    void Update()
    {
        Movement();
        Death();
        // AggroDistance runs after Movement, so a change of speed takes effect from the next
        // frame.
        AggroDistance();
        
        
    }

    private void Movement(){

        transform.position = Vector2.MoveTowards(transform.position, 
                             playerPivot.transform.position, 
                             speed * Time.deltaTime);

        // Within 0.1 units the facing is left unchanged; when the x values are equal, neither
        // branch changes it.
        if(Vector2.Distance(transform.position, playerPivot.transform.position) >= 0.1f){

            if(transform.position.x > playerPivot.transform.position.x){

              transform.localScale = new Vector3(1f, 1f, 1f);

            }else if(transform.position.x < playerPivot.transform.position.x){

              transform.localScale = new Vector3(-1f, 1f, 1f);

            }
        }
    }

    private void Death(){

        if(GetComponent<Character_Manager>().healthPoints <= 0){

            enabled = false;
            GetComponent<CircleCollider2D>().enabled = false;
            GetComponent<AudioSource>().enabled = false;
            Destroy(glowEye.gameObject);

        }
    }

    private void AggroDistance(){
        
        aggroEye = Physics2D.OverlapCircle(transform.position, radiusAggro, playerLayer);

        if(aggroEye){

            // The serialized speed is overwritten every frame: 3 units per second inside the aggro
            // circle and 0 outside. The Inspector value only matters before the first Update.
            speed = 3;
        }else{

            speed = 0;
        }
    }

    private void OnDrawGizmosSelected(){
        
        Gizmos.color = Color.yellow;

        Gizmos.DrawWireSphere(transform.position, radiusAggro);
    }

}
