/*
 * Sets the portal Animator's Active flag to true every frame.
 */
using UnityEngine;

public class Level2 : MonoBehaviour
{
    [SerializeField] private Animator portalAnim;
    private void Start()
    {
        
    }
    void Update()
    {
        portalAnim.SetBool("Active", true);
    }
}
