/*
 * While the player stays in this range, turns the Demon toward the player by flipping the sign of
 * its x scale, then plays the skin's Attack animation. The scale is the value read from
 * Demon_Controller at start.
 */
using UnityEngine;

public class DemonRange : MonoBehaviour
{
    GameObject demon;   

    public Transform player;
    public Transform skin;

    private float scale;

    void Start()
    {
        demon = GameObject.Find("Demon");
        scale = demon.GetComponent<Demon_Controller>().scale;
    }


    private void OnTriggerStay2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){


            if(transform.position.x > player.position.x){
              
              demon.transform.localScale = new Vector3(scale, scale, scale);
            
            }else if(transform.position.x < player.position.x){
            
              demon.transform.localScale = new Vector3(-scale, scale, scale);

            }

            skin.GetComponent<Animator>().Play("Attack");
            
        }
    }
}
