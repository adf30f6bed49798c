/*
 * Each frame checks the door's Objects_Manager and, once its lifePoints are at or below zero,
 * activates the fire and glow objects.
 */
using UnityEngine;

public class FireLightOn : MonoBehaviour
{
    [SerializeField] GameObject door;
    [SerializeField]GameObject fire;
    [SerializeField]GameObject glow;
    void Start()
    {
        
    }
    void Update()
    {
        if(door.GetComponent<Objects_Manager>().lifePoints <= 0)
        {
            fire.gameObject.SetActive(true);
            glow.gameObject.SetActive(true);
        }
    }
}
