/*
 * Each frame, once this object's Character_Manager reports health at or below zero, turns on the
 * eyeLight2 object.
 */
using UnityEngine;

public class Active_EyeLight : MonoBehaviour
{
    [SerializeField]
    private GameObject eyeLight2;
    void Start()
    {
        
    }
    private void Update()
    {
        IfDeath();
    }
    void IfDeath()
    {
        if (GetComponent<Character_Manager>().healthPoints <= 0)
        {
            eyeLight2.gameObject.SetActive(true);
        }
    }
}
