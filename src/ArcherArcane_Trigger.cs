/*
 * On the first physics step with the player inside this trigger, activates every listed archer,
 * then destroys the trigger so it fires only once.
 */
using UnityEngine;

public class ArcherArcane_Trigger : MonoBehaviour
{
    public GameObject[] archerArcane;

    void Start()
    {

    }



    private void OnTriggerStay2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            foreach (var  archera in archerArcane)
            {
                archera.gameObject.SetActive(true);
            }

            Destroy(gameObject);

        }
    }


}
