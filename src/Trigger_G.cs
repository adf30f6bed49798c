using UnityEngine;

public class Trigger_G : MonoBehaviour
{
    SpriteRenderer ghostSR;
    [SerializeField] GameObject ghost;
    [SerializeField] AudioSource ghostAudio;
    [SerializeField] Animator ghostAnim;
    [SerializeField] GameObject ghostShadow;
    void Start()
    {
        ghostSR = ghost.GetComponent<SpriteRenderer>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && ghost)
        {
            // The ghost appears 0.4 s after the player enters, and it is destroyed 6.2 s after
            // that; once it is gone, entering does nothing.
            Invoke("InvokeG", 0.4f);
        }
    }
    void InvokeG()
    {
        ghostSR.enabled = true;
        ghostAudio.enabled = true;
        ghostAnim.Play("Active");
        ghostShadow.gameObject.SetActive(true);
        // Only the ghost is destroyed; this trigger object stays in the scene.
        Invoke("SelfDestroy", 6.2f);
    }
    void SelfDestroy()
    {
        Destroy(ghost);
    }
}
