/*
 * When the player enters, enables the FlyingEye_Controller on each listed eye, switching this
 * component off inside the same loop.
 */
using UnityEngine;

public class FlyingTrigger : MonoBehaviour
{

    public Transform[] flyingEye;

    private void OnTriggerEnter2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            foreach (var eyes in flyingEye)
            {
                
                eyes.GetComponent<FlyingEye_Controller>().enabled = true;
                enabled = false;
            }
        }
    }
}
