using UnityEngine;

public class EyeLight_AudioDeath : MonoBehaviour
{
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource =  GetComponent<AudioSource>();
    }

   private void DeathAudio(){
        audioSource.Play();
        
    }
}
