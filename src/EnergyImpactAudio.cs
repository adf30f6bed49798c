using UnityEngine;

public class EnergyImpactAudio : MonoBehaviour
{
    AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Play is called on every frame, which restarts the source each frame while this component
        // is enabled.
        audioSource.Play();
    }  
}
