/*
 * Runs a two-stage breakable obstacle on one Objects_Manager. When lifePoints first reach zero,
 * the first group is destroyed, its box is disabled and lifePoints are reset to 4 for the second
 * stage. When they reach zero again, the second obstacle goes and this object is destroyed 2 s
 * later.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour
{
    [SerializeField] GameObject[] obstacles1;
    [SerializeField] GameObject obstacle2;
    [SerializeField] BoxCollider2D box1;
    [SerializeField]BoxCollider2D box2;
    [SerializeField] AudioSource audioSource;
    private bool obstacle1Destroyed;
    private bool obstacle2Destroyed;
    private void Start()
    {
        
    }
    private void Update()
    {
        Obstacles1();
        Obstacles2();
    }
    void Obstacles1()
    {
        if (GetComponent<Objects_Manager>().lifePoints <= 0)
        {
            foreach (GameObject obstacle in obstacles1)
            {
                Destroy(obstacle);
            }
            box1.enabled = false;
            obstacle1Destroyed = true;
            audioSource.enabled = true;
        }
    }
    void Obstacles2()
    {
        // Obstacles1 sets the flag earlier in the same Update, so the reset to 4 happens in that
        // frame; swapping the two flags makes it happen only once.
        if(obstacle1Destroyed == true && !obstacle2Destroyed)
        {
            GetComponent<Objects_Manager>().lifePoints = 4;
            obstacle1Destroyed = false ;
            obstacle2Destroyed = true;
            Invoke("PlayAudio", 2);
        }
        if (GetComponent<Objects_Manager>().lifePoints <= 0)
        {
            Destroy(obstacle2);
            box2.enabled = false;
            Invoke("Destroy", 2);
        }
    }
    void Destroy()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Turns the audio source off, then back on only if the second box is already disabled.
    /// </summary>
    void PlayAudio()
    {
        audioSource.enabled = false;
        if(box2.enabled == false)
        {
            audioSource.enabled = true;
        }
    }
}
