/*
 * Chases the player until it is within 1.1 units, then plays the skin's Attack animation, and
 * turns to face the player through the sign of its x scale. On death it falls under a newly added
 * Rigidbody2D.
 */
using UnityEngine;

public class FlyingEye_Controller : MonoBehaviour
{
   
    public Transform player, skin;

    public float scale = 1f;

    public float speed = 5f;

    
void Update()
    {
        Movement();
        Death();
    }

    private void Movement(){

        //Movimento
        if(Vector2.Distance(transform.position, player.position) > 1.1){
           transform.position = Vector2.MoveTowards(transform.position, player.position, speed 
                                * Time.deltaTime);
        }else{
            skin.GetComponent<Animator>().Play("Attack");
        }

        //Vira o personagem de acordo com a posição do player

        if(transform.position.x > player.position.x){

            transform.localScale = new Vector3(-scale, scale, scale);

        }else if(transform.position.x < player.position.x){

            transform.localScale = new Vector3(scale, scale, scale);

        }

    }

    private void Death(){

        if(GetComponent<Character_Manager>().healthPoints <= 0){
            enabled = false;

            GetComponent<CircleCollider2D>().enabled = false;

            skin.GetComponent<SpriteRenderer>().sortingOrder = 4;

            // Because enabled was set to false first, Update stops, and the added Rigidbody2D lets
            // gravity pull the body down.
            gameObject.AddComponent<Rigidbody2D>().gravityScale = 1;

            

        }
    }
}
