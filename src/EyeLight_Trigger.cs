/*
 * On player entry, enables the linked eye's controller, then destroys this trigger so it fires
 * once.
 */
using UnityEngine;

public class EyeLight_Trigger : MonoBehaviour
{
    public GameObject eyeLight;

    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            eyeLight.GetComponent<EyeLight_Controller>().enabled = true;
            Destroy(gameObject);
        }
    }
}
