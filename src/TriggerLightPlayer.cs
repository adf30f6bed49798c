using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

public class TriggerLightPlayer : MonoBehaviour
{
    [SerializeField]
    private GameObject lightPlayer;                   // Receber a luz do player
    [SerializeField]
    private Light2D lightIntensity;                   // Receber a intensidade da luz via componente

    void Start()
    {
    }

    void Update()
    {
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // A cada segundo diminui a intrensidade da luz
            lightIntensity.intensity -= Time.deltaTime;
            if (lightIntensity.intensity < 0)
            {
                // Once fully dark the zone turns off the player's light and removes itself so it
                // does not run again.
                lightIntensity.intensity = 0;
                lightPlayer.SetActive(false);
                Destroy(gameObject);
            }

        }
    }
}
