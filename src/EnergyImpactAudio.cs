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
        // Plays once and switches this component off, so the sound runs through; enabling it
        // again plays it again.
        audioSource.Play();
        enabled = false;
    }  
}
