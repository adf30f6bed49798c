// Script apenas para teste , faz captar o collider da hitbox to heroi 

using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class teste : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any trigger tagged Player puts the sprite behind, at order 1.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player.GetComponent<SpriteRenderer>().sortingOrder = 1;
        }

    }
    /// <summary>
    /// Any collider leaving, not only the player, resets the order to 4.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        player.GetComponent<SpriteRenderer>().sortingOrder = 4;
    }

}
