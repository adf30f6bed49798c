using UnityEngine;

public class Camera_Level2 : MonoBehaviour
{
    private GameObject player;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    void Update()
    {
        Movement();
    }
    /// <summary>
    /// Copies the player's z as well, so the camera sits at the player's depth.
    /// </summary>
    void Movement()
    {
        gameObject.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
    }
}
