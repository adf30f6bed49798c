/*
 * Keeps the heart pickup effect on the player's skin, found by the SkinPlayer tag, and removes it
 * when the animation calls Destroy.
 */
using UnityEngine;

public class HeartEffect : MonoBehaviour
{
    private GameObject playerPosition;   // Acessando a skin do jogador

    void Start()
    {
        playerPosition = GameObject.FindGameObjectWithTag("SkinPlayer");  // Alocando a skin do player
    }

    
    // Atualiza a posição do Efeito do coração para a posição do player
    void Update()
    {
        // Copied every frame, so the effect follows the player for its whole animation.
        transform.position = playerPosition.transform.position;  // Atualiza a posição do Efeito do coração para a posição do player
    }
  

    // Destroy o efeito da animação do coração no final de sua duração
    private void Destroy()   
    {
        Destroy(gameObject);    // Destroy o efeito do coração
    }
}
