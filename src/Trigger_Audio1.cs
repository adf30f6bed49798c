/*
 * On player entry, enables the audio source, disables the box so the trigger fires only once, and
 * destroys this object 5 s later.
 */
using UnityEngine;

public class Trigger_Audio1 : MonoBehaviour
{
    [SerializeField] AudioSource audioSource;
    [SerializeField] BoxCollider2D box;
    void Start()
    {
        
    }
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            audioSource.enabled = true;
            box.enabled = false;
            Invoke("Destroy", 5);
        }
    }
    /// <summary>
    /// Called by name through Invoke, and the Destroy call inside resolves to Unity's Destroy
    /// because it passes an argument.
    /// </summary>
    void Destroy()
    {
        Destroy(gameObject);
    }
}
