/*
 * Kills the player instantly when he enters the lava trigger: health is set to 0,
 * Hero_Controller.Death is called and the heart text becomes "0", all on the assigned player
 * Transform rather than the collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class LavaHitKill : MonoBehaviour
{
    public Transform player;   // Componenete para matar player quando cair na lava.
    public Text heartText;   // Componente para alterar o valor do texto do coração.



    // Caso o player entre em contato com a lava, o mesmo será morto.
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Caso entre em contato com o player.
        if (collision.CompareTag("Player"))
        {
            // Zera o atributo vida do player.
            player.GetComponent<Character_Manager>().healthPoints = 0;
            // Executa o script hero controller.
            player.GetComponent<Hero_Controller>().Death();
            // Altera valor do Texto para 0 caso player caia na lava.
            heartText.text = "0";
        }
    }
}
