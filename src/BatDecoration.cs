/*
 * Moves the bat toward pointA at speed units per second each frame once a trigger enables it, and
 * it stays there after arriving.
 */
using UnityEngine;

public class BatDecoration : MonoBehaviour
{
    public float speed = 8f;   // Controle da velocidade
    public Transform pointA;   // Utilizado como ponto de destino
    void Update()
    {
        Movement();   // Movimentação
    }

    // Movimenta o morcego
    private void Movement()   
    {
        transform.position = Vector2.MoveTowards(transform.position, pointA.position, speed * Time.deltaTime);  // Movimenta o morcego para o ponto de destino (pointA)
    }
}
