/*
 * Flies along its local right axis at a fixed speed and destroys itself when its lifetime ends. It
 * is destroyed sooner if it hits the player, dealing 1 damage, or a Wallside object; both hits
 * spawn an impact effect. Outside the Level1 scene it also turns on its light object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Projectile_Arcane : MonoBehaviour
{

    private Rigidbody2D projectileRB;

    [SerializeField]
    private float speedProjectile;

    [SerializeField]
    private float lifeTimeProjectile;

    [SerializeField]
    private GameObject projectileImpact; // Explosão do projetil ao bater no player

    [SerializeField]
    private GameObject lightProjectile;

    GameObject player;

    private readonly int hitPoint = 1; //Pontos de ataque

    [SerializeField]
    private string currentLevel;

    void Start()
    {
        projectileRB = GetComponent<Rigidbody2D>();
        // Invoke schedules the lifetime cutoff; a hit before then destroys the projectile sooner.
        Invoke("DestroyProjectile", lifeTimeProjectile);

        player =  GameObject.FindGameObjectWithTag("Player");
        currentLevel = SceneManager.GetActiveScene().name;
    }
    
    void FixedUpdate()
    {
        Move();
    }

    void Update()
    {
        ActiveLight();
    }

    private void Move(){
        // Setting the velocity on every physics step keeps the speed constant at speedProjectile
        // along the facing direction.
        projectileRB.velocity = transform.right * speedProjectile;
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            player.GetComponent<Character_Manager>().EnemyDamage(hitPoint);
            Instantiate(projectileImpact, transform.position, transform.rotation);//Explosão
            DestroyProjectile();
            
        }else if(collision.CompareTag("Wallside")){
            

            Instantiate(projectileImpact, transform.position, transform.rotation);//Explosão
            DestroyProjectile();

        }  
    }

    private void ActiveLight(){
        
        // In Level1 the light is left as it is; in any other scene it is activated every frame.
        if(!currentLevel.Equals("Level1")){
           currentLevel = SceneManager.GetActiveScene().name;
           lightProjectile.gameObject.SetActive(true);
        }
    }
    private void DestroyProjectile(){
         Destroy(gameObject);
    }
    
   
}
