/*
 * Each frame, tests a box offset from this object against the player layer and enables boxCollider
 * only while the player overlaps it. The collider is therefore solid only while the player is in
 * that area.
 */
using UnityEngine;

public class PlayerContact : MonoBehaviour
{
    Collider2D contactTop;
    [SerializeField] Vector2 boxSize;
    [SerializeField] Vector2 offsetBox;
    [SerializeField] LayerMask playerLayer;
    [SerializeField] BoxCollider2D boxCollider;
    private void Start()
    {
        
    }
    void Update()
    {
        Contact();
    }
    void Contact()
    {
        contactTop = Physics2D.OverlapBox(new Vector2(transform.position.x + offsetBox.x, transform.position.y + offsetBox.y), boxSize, 0, playerLayer);
        if (contactTop)
        {
            boxCollider.enabled = true;
        }
        else
        {
            boxCollider.enabled = false;
        }
    }
    /// <summary>
    /// Draws the same offset box that Contact tests, in yellow, so it can be sized in the editor.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(new Vector2(transform.position.x + offsetBox.x, transform.position.y + offsetBox.y), boxSize);
    }
}
