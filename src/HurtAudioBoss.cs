using UnityEngine;

/// <summary>
/// Plays the energy ball impact at 30% volume; AudioHurt has no caller here, so it is reached by
/// name, for example from an animation event.
/// </summary>
public class HurtAudioBoss : MonoBehaviour
{
    private AudioSource audioSource;

    public AudioClip impactEnergyBall;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void AudioHurt()
    {
        audioSource.PlayOneShot(impactEnergyBall, 0.3f);
    }
}
