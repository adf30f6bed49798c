/*
 * Moves back and forth between pointA and pointB at speed units per second. It faces right (scale
 * 1) while heading to A and left (scale -1) while heading to B, and it halts while the skin's
 * Animator is in its Attack state.
 */
using UnityEngine;

public class Ninja_Controller : MonoBehaviour
{
    public Transform pointA, pointB;
    public Transform skin;
    bool goRight;
    public float speed;
    private void Start()
    {
        goRight = true;
    }
    private void Update()
    {
        Movement();
    }

    void Movement()
    {
        if (skin.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attack"))
        {
            return;
        }

        if (goRight == true)
        {
            skin.localScale = new Vector3(1, 1, 1);
            // The direction flips once the distance is under 0.1, but the move below still runs
            // this frame toward the old target.
            if (Vector2.Distance(transform.position, pointA.position) < 0.1f)
            {
                goRight = false;
            }

            transform.position = Vector2.MoveTowards(transform.position, pointA.position, speed * Time.deltaTime);
        }
        else
        {
            skin.localScale = new Vector3(-1, 1, 1);
            if (Vector2.Distance(transform.position, pointB.position) < 0.1f)
            {
                goRight = true;
            }

            transform.position = Vector2.MoveTowards(transform.position, pointB.position, speed * Time.deltaTime);
        }
    }
}
