/*
 * When a Player-tagged collider enters this trigger, moves the camera pivot to a fixed height of
 * 0.3 and keeps its x and z.
 */
using UnityEngine;

public class Boss_Camera : MonoBehaviour
{
    public Transform cameraPivot;
    private void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            cameraPivot.transform.position = new Vector3(cameraPivot.position.x, 0.3f, cameraPivot.position.z);
        }
    }
}
