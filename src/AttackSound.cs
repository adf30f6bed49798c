/*
 * Holds two attack clips and plays either one at volume 0.2 on the object's AudioSource. Start
 * caches that source, so both play methods need Start to have run first.
 */
using UnityEngine;

public class AttackSound : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip attack1;
    public AudioClip attack2;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void SoundAttack1()
    {
        audioSource.PlayOneShot(attack1, 0.2f);
    }
    private void SoundAttack2()
    {
        audioSource.PlayOneShot(attack2, 0.2f);
    }
}
