/*
 * When the player enters, schedules two steps. After 0.3 s the skin plays Desappear and the hero
 * is halted, and after 1.3 s the Level3 scene is loaded, leaving the clip one second to play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionScenes2 : MonoBehaviour
{
    [SerializeField]private Animator animPortal;
    private GameObject skinPlayer;
    private GameObject player;
    private void Start()
    {
        skinPlayer = GameObject.FindGameObjectWithTag("SkinPlayer");
        player = GameObject.FindGameObjectWithTag("Player");
    }
    private void Update() { }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Invoke("ControlPlayer", 0.3f);
            Invoke("Transition", 1.3f);
        }
    }
    void Transition()
    {
        // The scene is loaded by name, so Level3 must be in the build's scene list.
        SceneManager.LoadScene("Level3");
    }
    void ControlPlayer()
    {
        skinPlayer.GetComponent<Animator>().Play("Desappear");
        player.GetComponent<Hero_Controller>().StopPlayer();
        player.GetComponent<Hero_Controller>().rb2D.velocity = Vector2.zero;
    }
}
