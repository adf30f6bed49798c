/*
 * Lights this tower's laser and raises its activeTower flag when the player's attack hits it. It
 * then reads its own flag and that of the Tower_Controller on tower2. When both are set, it
 * schedules Shoot on both 0.6 seconds later and clears both flags. Shoot spawns an energy ball at
 * towerShoot and turns the laser animation off.
 */
using UnityEngine;

public class Tower_Controller : MonoBehaviour
{
    public GameObject energyBall;  // Body da bola de energia
    public Transform towerShoot;   // Local de aparição 

    public Transform skinLaser;   // Skin do laser que sinaliza atiração

    public Transform tower2;   // Acessar gameobject da segunda torre para eles atirarem juntos

    public bool activeTower;   // Flag para controlar o tiro da torre


    // Verifica se algo colidiu 
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Attack"))    // Verifica se o ataque do player acertou a tower
        {
            activeTower = true;    // Ativa variavel flag

            skinLaser.GetComponent<Animator>().SetBool("active", true);   // Ativa a animação

            if (GetComponent<Tower_Controller>().activeTower && tower2.GetComponent<Tower_Controller>().activeTower)   // Caso a flag seja true nas duas torres. 
            {
                // Invoke finds Shoot by name, so renaming the method stops the shot without a
                // compile error.
                Invoke("Shoot", 0.6f);   // Invoque método Shoot e congele o mesmo por 0.6 engatinhando ambas torres
                tower2.GetComponent<Tower_Controller>().Invoke("Shoot", 0.6f);   // Invoque método Shoot e congele o mesmo por 0.6 engatinhando ambas torres

                activeTower = false;   // Desativa as flag se ambas torres foram atingidas. 
                tower2.GetComponent<Tower_Controller>().activeTower = false;
            }
        }
    }


    // Método que atira a bola de laser na tower que colidiu com o ball laser do player.
    public void Shoot()
    {
        Instantiate(energyBall, towerShoot.position, towerShoot.rotation);   // Instanciar o body da bola no local e posição da tower.
        skinLaser.GetComponent<Animator>().SetBool("active", false);  // Desativa animação de laser.
    }
}
