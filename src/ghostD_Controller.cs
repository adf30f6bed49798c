/*
 * Moves the ghost straight to pointA, by default at 15 units per second, once GhostD_Trigger
 * enables it, and leaves it there.
 */
using UnityEngine;

public class ghostD_Controller : MonoBehaviour
{
    public Transform pointA;   // Utilizado como ponto de destino
    public float speed = 15f;   // Controle da velocidade


    void Update()
    {
        Movement();
    }


    // Movimenta o fantasma do evento 4
    private void Movement()   
    {
        transform.position = Vector2.MoveTowards(transform.position, pointA.position, speed * Time.deltaTime);  // Movimenta o fantasma para o ponto de destino (pointA)
    }
}
