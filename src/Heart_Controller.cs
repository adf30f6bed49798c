/*
 * When the player touches this pickup, it adds one health point through
 * Character_Manager.AddLifePlayer, shows the assigned effect object and destroys itself.
 */
using UnityEngine;

public class Heart_Controller : MonoBehaviour
{
    private GameObject player;    // Algumas propriedades do player para Addlife;
    public GameObject heartEffect;  // Algumas propriedades do efeito ao pegar o coração

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");    // Achando o objeto player
    }


    // Verifica se algum objeto entrou em contato 2D com o trigger (player)
    private void OnTriggerEnter2D(Collider2D collision)     
    {
        if (collision.CompareTag("Player"))   // Quando o player entrar em contato com o cristal 
        {
            player.GetComponent<Character_Manager>().AddLifePlayer();  // Acessar o status do player que utiliza o método AddLifePlayer
            heartEffect.gameObject.SetActive(true);  // Ativa animação do efeito
            // Destroying the pickup means it can be collected only once.
            Destroy(transform.gameObject);  // Destrói o cristal
        }

    }
}
