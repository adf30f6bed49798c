using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves between three points in the order 0, 1, 2, 1, 0; Update calls Move every frame, while
/// AppearMove runs only when something else starts it.
/// </summary>
public class ReaperBoss_Controller : MonoBehaviour
{
    private bool goRight = true;
    [SerializeField]private Transform[] points;
    private Vector3 nextPosition;
    [SerializeField] private float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    //Movimentação/ Movement
    private void Move()
    {
        // Uses exact position equality, so a point only counts as reached once MoveTowards has
        // landed exactly on it.
        if(transform.position == points[0].position && goRight == true)
        {
            nextPosition = points[1].position;
        }
        else if(transform.position == points[1].position && goRight == true)
        {
            nextPosition = points[2].position;
            goRight = false;
        }
        else if(transform.position == points[2].position && goRight == false)
        {
            nextPosition = points[1].position;
        }
        else if(transform.position == points[1].position && goRight == false)
        {
            nextPosition = points[0].position;
            goRight = true;
        }
        // Step length is speed times frame time, so no move ever overshoots the target.
        transform.position = Vector2.MoveTowards(transform.position, nextPosition, speed * Time.deltaTime);
    }

    //Movimento para aparecer/ Movement to appear
    IEnumerator AppearMove()
    {
        // Makes a single step toward point 1 and then ends.
        yield return transform.position = Vector2.MoveTowards(transform.position, points[1].position, speed * Time.deltaTime);
    }
}
