/*
 * Declares an empty component with no behaviour.
 */
using UnityEngine;

public class PlayerLava : MonoBehaviour
{
    
}
