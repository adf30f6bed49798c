/*
 * Caches the attached AudioSource and plays the charging clip on it as a one-shot at 0.015 volume.
 */
using UnityEngine;

public class AudioCharging : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip charging;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        
    }

    void Update()
    {

       

    }

    private void AudioPlay(){
        audioSource.PlayOneShot(charging, 0.015f);
    }
}
