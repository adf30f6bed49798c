/*
 * Plays the iSeeYou clip once at 40 percent volume the first time the player enters this trigger,
 * then disables itself and its collider.
 */
using UnityEngine;

public class Sound_1 : MonoBehaviour
{
    public AudioSource audioSource;  // Acessa os componentes para áudio
    public AudioClip iSeeYou;   // Acesso ao arquivo de som

    // Trazer o componente de AudioSoure - Start
    void Start()
    {
        // Replaces any source assigned in the inspector with this object's own AudioSource.
        audioSource = GetComponent<AudioSource>();    // Obtém o componente AudioSource deste GameObject.
    }

    
    void Update()
    {
        
    }

    // Detectar colisão com trigger 2D
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Colisão por tag
        if(collision.CompareTag("Player"))
        {
            audioSource.PlayOneShot(iSeeYou, 0.4f);  // Toca som "iSeeYou" uma vez, com volume de 0.4 (40%)
            enabled = false;   // Desativa esse script depois que som toca
            // The collider is what stops repeats, since trigger callbacks still reach a disabled
            // script; the clip keeps playing because the AudioSource stays enabled.
            GetComponent<BoxCollider2D>().enabled = false;   // Desativa o colisor deste objeto (para não tocar som de novo)
        }
    }
}
