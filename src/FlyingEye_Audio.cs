/*
 * Plays the attack clip at 0.1 volume or the death clip at 0.2 volume as one-shots on the attached
 * AudioSource.
 */
using UnityEngine;

public class FlyingEye_Audio : MonoBehaviour
{

    AudioSource audioSource;

    public AudioClip attack;
    public AudioClip death;
    

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }

    private void Attack(){
        audioSource.PlayOneShot(attack, 0.1f);
    }

    private void Death(){
        audioSource.PlayOneShot(death, 0.2f);
    }
}
