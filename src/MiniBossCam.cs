/*
 * Holds speed, gate and main-camera settings for the inspector; Start and Update are empty, so it
 * does nothing at runtime.
 */
using UnityEngine;

public class MiniBossCam : MonoBehaviour
{
    public float speed;   // Velocidade da câmera
    public float speed2 = 4f; // Velocidade alternativa da câmera
    public Transform gate;  // Portão alvo
    public Transform mainCam;   // Posição da câmera principal

    
    void Start()
    {
        
    }

  
    void Update()
    {
        
    }
}
