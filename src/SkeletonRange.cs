/*
 * While the player stays inside this trigger, the parent's Animator is told to play Attack on
 * every physics step.
 */
using UnityEngine;

public class SkeletonRange : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            transform.parent.GetComponent<Animator>().Play("Attack");
        }
    }
}
