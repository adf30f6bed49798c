/*
 * Finds the player at start and stores a fixed offset of 4 units upward.
 */
using UnityEngine;

public class SpellMiniBoss : MonoBehaviour
{
    GameObject player;
    Vector3 yPos;

   
    void Start(){
        player = GameObject.FindGameObjectWithTag("Player");
        yPos = new Vector3(0, 4, 0);
    }

   
}
