/*
 * On the player's entry, enables the ghost's movement, plays this object's sound and sets the
 * listed bats moving, then switches off its own collider.
 */
using UnityEngine;

public class GhostD_Trigger : MonoBehaviour
{
    public Transform ghost;  // Referência ao fantasma que irá ativar durante a colisão 2D.
    public Transform[] bat;  // Array que guarda todos os morcegos relacionados ao evento 4 do boss 1
    private AudioSource audioSource;  // Componente de áudio para tocar um som

    void Start()
    {
        audioSource = GetComponent<AudioSource>();   // Recupera o componente de áudio
    }


    // Verifica se algum objeto colidiu 2D com o trigger
    private void OnTriggerEnter2D(Collider2D collision)  
    {
        if (collision.CompareTag("Player"))  // Verifica se a colisão na tag Player
        {
            ghost.GetComponent<ghostD_Controller>().enabled = true;  // Ativa o script ghostD_Controller do objeto fantasma.
            audioSource.Play();  // Toca som do horror

            foreach (Transform batWalk in bat)   // Loop pelos morcegos que estão no array
            {
                batWalk.GetComponent<BatDecoration>().enabled = true;  // Ativa o script Bat Decoration do morcego
            }

            // Only the player's entry reaches here, and turning off the collider stops later
            // entries; unlike BatTrigger, the bats' own audio is left as it was.
            GetComponent<BoxCollider2D>().enabled = false;    // Desativa o colisor 2D

        }
    }
}
