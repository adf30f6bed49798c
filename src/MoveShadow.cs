/*
 * Moves the object along its own up axis at speed units per second.
 */
using UnityEngine;

public class MoveShadow : MonoBehaviour
{
    [SerializeField] float speed = 0.5f;
    void Start()
    {
        
    }
    private void Update()
    {
        MoveGhostShadow();
    }
    void MoveGhostShadow()
    {
        transform.position += transform.up * speed * Time.deltaTime;    
    }
}
