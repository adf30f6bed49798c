/*
 * Drives a door's Animator from the lifePoints of its Objects_Manager: a Hurt clip on layer 1
 * plays whenever the value changes, and Die plays with sound and the collider off once it reaches
 * zero.
 */
using UnityEngine;

public class Door_Damage : MonoBehaviour
{
    private Objects_Manager doorManager;
    private Animator doorAnim;
    private int lifeChange;
    private void Start()
    {
        doorManager = GetComponent<Objects_Manager>();
        doorAnim = GetComponent<Animator>();
        lifeChange = GetComponent<Objects_Manager>().lifePoints;
    }
    private void Update()
    {
        BrokenDoor();
    }
    void BrokenDoor()
    {
        // lifeChange holds the last lifePoints seen, so any change is detected once and then
        // resynced, and Hurt starts once per change.
        if (lifeChange != doorManager.lifePoints)
        {
            doorAnim.Play("Hurt", 1);
            lifeChange = doorManager.lifePoints;
        }
        if(doorManager.lifePoints <= 0)
        {
            doorAnim.Play("Die");
            GetComponent<AudioSource>().enabled = true;
            GetComponent<CapsuleCollider2D>().enabled = false;
        }
    }
}
