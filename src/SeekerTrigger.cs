/*
 * Wakes three seekers in a chain. When the player enters, the first seeker's controller, collider
 * and gravity are switched on. Once its isDead is true, the second is woken the same way. Once the
 * second dies, the third follows, and this trigger destroys itself 0.5 s later.
 */
using UnityEngine;

public class SeekerTrigger : MonoBehaviour
{
    [SerializeField] private GameObject skeletonSeeker;
    [SerializeField] private GameObject skeletonSeeker2;
    [SerializeField] private GameObject skeletonSeeker3;
    [SerializeField] private CapsuleCollider2D skeletonCollider;
    [SerializeField] private Rigidbody2D skeletonRB;
    /// <summary>
    /// These flags limit each wake-up to one time, because the checks run every frame and isDead
    /// stays true after death.
    /// </summary>
    private bool seeker2Started;
    private bool seeker3Started;
    private void Update()
    {
        Seeker2On();
        Seeker3On();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            skeletonSeeker.GetComponent<Seeker_Controller>().enabled = true;
            skeletonCollider.enabled = true;
            // A gravity scale of 1 lets the seeker fall, and Seeker_Controller sets it back to 0
            // on death.
            skeletonRB.gravityScale = 1;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        
    }
    void Seeker2On()
    {
        if (skeletonSeeker.GetComponent<Seeker_Controller>().isDead == true && !seeker2Started)
        {
            skeletonSeeker2.GetComponent<Seeker_Controller>().enabled = true;
            skeletonSeeker2.GetComponent<CapsuleCollider2D>().enabled = true;
            skeletonSeeker2.GetComponent<Rigidbody2D>().gravityScale = 1;
            seeker2Started = true;        
        }
    }
    void Seeker3On()
    {
        // This needs the second seeker to be woken first, because only its controller sets its
        // isDead.
        if (skeletonSeeker2.GetComponent<Seeker_Controller>().isDead == true && !seeker3Started)
        {
            skeletonSeeker3.GetComponent<Seeker_Controller>().enabled = true;
            skeletonSeeker3.GetComponent<CapsuleCollider2D>().enabled = true;
            skeletonSeeker3.GetComponent<Rigidbody2D>().gravityScale = 1;
            seeker3Started = true;
            Invoke("DestroyTrigger", 0.5f);
        }
    }
    void DestroyTrigger()
    {
        Destroy(gameObject);
    }
}
