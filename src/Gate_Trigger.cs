/*
 * When the player enters, enables Gate_Controller on every listed gate so they start closing,
 * freezes the hero by setting his speed to 0 and turns off his dash; Camera_Controller later gives
 * him speed 5 once the arena is framed.
 */
using UnityEngine;

public class Gate_Trigger : MonoBehaviour
{
    private GameObject player;
    public Transform[] gate;  // Array de referências ao transform do próprio portão
    public Transform cam;     // A câmera ligada ao portão

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");  // Acessando o player.
    }

    private void OnTriggerEnter2D(Collider2D collision)  // Verifica se algum objeto colidiu 2D com o trigger
    {
        if (collision.CompareTag("Player"))  // Verifica se a colisão na tag Player
        {
            foreach (Transform gatePart in gate)   // Acessando todos os portões do array
            {
                gatePart.GetComponent<Gate_Controller>().enabled = true;  // Ativa o script Gate_Controller do momento de indice do foreach.
            }

            // This trigger's collider stays active, so entering again repeats all of this.
            player.GetComponent<Hero_Controller>().speed = 0f;   // Zera a velocidade do player para controlar o evento.
            player.GetComponent<Hero_Controller>().canDash = false;   // Utilizado para todos eventos do boss 1; impede que o player use o dash (evita bugs no portão)
        }
    }
}
