/*
 * Plays the death clip as a one-shot on this object's source, and can switch off the AudioSource
 * on the object named Demon.
 */
using UnityEngine;

public class AudioDemon : MonoBehaviour
{
    AudioSource audiosource;

    public AudioClip  deathSound;

    GameObject demon;

    void Start()
    {
        demon = GameObject.Find("Demon");   
        audiosource = GetComponent<AudioSource>();
    }

   private void DeathAudio(){
       audiosource.PlayOneShot(deathSound, 0.4f);
   }

   private void DisableAudio(){
       demon.GetComponent<AudioSource>().enabled = false;
   }
}
