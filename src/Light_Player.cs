/*
 * Each frame makes this object a child of the SkinPlayer-tagged object and snaps it to that
 * object's position.
 */
using UnityEngine;

public class Light_Player : MonoBehaviour
{
    GameObject player;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("SkinPlayer");
    }
    void Update()
    {
       Follow();
    }
    void Follow()
    {
        transform.parent = player.transform;
        transform.position = player.transform.position;
    }
}
