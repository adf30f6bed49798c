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
    /// Follows the player's x and y and keeps the camera's own depth in front of the sprites.
    /// </summary>
    void Movement()
    {
        gameObject.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
    }
}
