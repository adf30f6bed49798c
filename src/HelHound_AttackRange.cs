/*
 * While the player stays inside, sets the hellhound's direction to 1 when the player is to its
 * right and -1 otherwise, then calls Attack. Any collider leaving resets the hound's speed to 3.
 */
using UnityEngine;

public class HelHound_AttackRange : MonoBehaviour
{
    
    private GameObject player;

    public GameObject hellHound;
   
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

   
    void Update()
    {
        
    }

    private void OnTriggerStay2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            if(player.transform.position.x > hellHound.transform.position.x ){

               hellHound.GetComponent<HellHound_Controller>().direction = 1;
               hellHound.GetComponent<HellHound_Controller>().Attack();

            }else{
                
               hellHound.GetComponent<HellHound_Controller>().direction = -1;
               hellHound.GetComponent<HellHound_Controller>().Attack();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        
        // This runs for every collider that exits, not only the player.
        hellHound.GetComponent<HellHound_Controller>().speed = 3f;
    }
}
