/*
 * When the player enters, turns on the Bat_Controller of every listed bat so they start chasing.
 */
using UnityEngine;

public class Bat_Trigger : MonoBehaviour
{
    public Transform[] bat;

    

    private void OnTriggerEnter2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            foreach (var bats in bat)
            {
                bats.GetComponent<Bat_Controller>().enabled = true;
            }
        }
    }
}
