using UnityEngine;

public class DeathSkull : MonoBehaviour
{
    // Desativar os itens da animação ou seja os lukíneos, som da morte
    private GameObject deathSkull;
    private AudioSource audioSource;

    void Start()
    {
        deathSkull = GameObject.Find("DeathSkull(Clone)");
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Called by name, so renaming it breaks the callers.
    /// </summary>
    private void Destroy()
    {
        Destroy(deathSkull);
    }

    private void AudioPlay()
    {
        audioSource.enabled = true;
    }

}
