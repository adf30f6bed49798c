/*
 * Declares a component whose Start, Update and Active methods are empty, so it does nothing.
 */
using UnityEngine;

public class Platform_Controller : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    private void Active()
    {
        
    }
}
