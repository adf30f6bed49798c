/*
 * Spawns the projectile at shootPos's position and rotation, plays the source's assigned clip, or
 * layers the appear clip as a one-shot. Start and Update do nothing.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
    [SerializeField]
    private GameObject projectile;

    [SerializeField]
    private GameObject shootPos;

    public AudioSource audioSource;
    public AudioClip audioAppear;

    void Start()
    {
       
    }

    void Update()
    {
       
    }

    private void Shooter(){
         Instantiate(projectile, shootPos.transform.position, shootPos.transform.rotation);
    }

    private void Audio(){
        audioSource.Play();
    }

    private void AudioAppear(){
       
        audioSource.PlayOneShot(audioAppear);
    }


    
    
}
