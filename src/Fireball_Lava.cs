/*
 * Spawns copies of the fireball prefab at this position on a timer. The interval is drawn once per
 * enable, between 1.2 and 2.2 seconds, so it stays fixed while enabled. For example, with 1.7 the
 * timer reaches it after 1.7 seconds, spawns, and starts again from 0.
 */
using UnityEngine;

public class Fireball_Lava : MonoBehaviour
{
    [SerializeField]
    private GameObject fireball;   // Obejto da animação do fogo.
    private float respawnTime;     // Tempo de respawn do fogo.
    private float randomTime;   // Tempo de respawn randomico.



    private void OnEnable()
    {
        // Configurando tempo randomico para as bolas de fogos
        randomTime = Random.Range(1.2f, 2.2f); 
    }


    void Update()
    {
        SpawnFireball();  // Puxa método para spawnar o fogo.
    }


    // Método para spawnar o fogo
    private void SpawnFireball()
    {
        // Contander invocando fogo
        respawnTime += Time.deltaTime;    
        
        // Configurando para bola de fogo aparecer de forma mais randomica possível.
        if(respawnTime >= randomTime)
        {
            Instantiate(fireball, transform.position, fireball.transform.rotation);
            // Resetting to 0 rather than subtracting drops the overshoot, so each interval runs up
            // to one frame longer than randomTime.
            respawnTime = 0;
        }
        
    }
}
