using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionScenes : MonoBehaviour
{
    [SerializeField]
    private Animator animPlayer, animPortal;      // Animacoes do player e e da portal
    [SerializeField]
    private GameObject player, spawn;             // Referencia do player e do spawn do outro level
    [SerializeField]
    private MiniBoss_Controller miniBoss;         // Referencia do minbBoss
    private bool active;                          // Verificar o estado atual do portal

    void Start()
    {
    }

    void Update()
    {
        ActivePortal();

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && active)   // Verificar se o player está em contato com o colider do item e se a portal esta ativa
        {
            // The disappear animation starts 0.3 s after entry and the scene loads at 1.3 s,
            // giving the animation about one second to play.
            Invoke("ControlPlayer", 0.3f);              // Inicia esse procedimento
            Invoke("Transition", 1.3f);
        }
    }

    private void Transition()
    {
        // Always loads "Level2", whatever scene this portal is in.
        SceneManager.LoadScene("Level2");               // Inicia o proximo cenario no caso 2
    }

    private void ControlPlayer()
    {
        animPlayer.Play("Desappear", -1);               // Inicia a animação de desaparecer
        // Stopping the player only clears flags; the velocity is zeroed separately so current
        // motion does not carry the hero on.
        player.GetComponent<Hero_Controller>().StopPlayer();      // Para o player 
        player.GetComponent<Hero_Controller>().rb2D.velocity = Vector2.zero;  // Retira as velocidade do player
    }
    private void ActivePortal()
    {
        // Checked every frame; once the boss is dead the portal stays active.
        if (miniBoss.death)
        {
            active = true;                                   // Ao derrotar o mini boss, inicia o estado do objeto para ser usado o portal
            animPortal.SetBool("Active", active);
        }
    }
}
