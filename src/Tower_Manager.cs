/*
 * Pairs two towers so that striking both with attacks fires an energy ball from each at the boss.
 * A hit sets this tower's flag and lights its laser; when this tower and tower2 are both flagged,
 * both shoot 0.3 seconds later and both flags are cleared. For example, hitting tower A sets only
 * its flag and waits, and hitting tower B next finds both set and fires the pair.
 */
using UnityEngine;

public class Tower_Manager : MonoBehaviour
{
    public GameObject energyBall;  // Body da bola de energia
    private GameObject boss;   // Acessar status do node node chefão 3

    public Transform towerShoot;  // Local de aparição da bola de energia
    public Transform skinLaser;   // Skin do laser que sinaliza atiração
    public Transform tower2;     // Acessar segunda torre para atirarem juntos

    public bool activeTower;   // Flag para controlar o tiro da torre

    
    void Start()
    {
        boss = GameObject.FindGameObjectWithTag("Boss");  // Acessar gameObject do node do chefão.
    }

    // Caso ocorra uma colisão com a torre 
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Attack"))   // Verificar se o ataque do player entrou em contato com a torre.
        {
            // A hit after the boss has died returns before the flag, the laser or any shot.
            if (boss.GetComponent<Character_Manager>().healthPoints <= 0)   // Verifica se o boss já está morto.
            {
                return;   // Qualquer logica que vier pós essa condição não será efetivada.
            }

            activeTower = true;   // Ativa a flag para permitir que a torre atire.

            // Caso a flag esteja ativa e o boss omenos 1 vida iretá puxar uma animação e atirar uma bola.
            if (activeTower)
            {
                skinLaser.GetComponent<Animator>().SetBool("active", true);  // Ativa a animação do laser preparando o disparo da bola de energia.

                // Caso as duas towers estiverem ativas deve atirar juntas 
                if (GetComponent<Tower_Manager>().activeTower && tower2.GetComponent<Tower_Manager>().activeTower)
                {
                    // GetComponent<Tower_Manager>() on this object returns this component, so the
                    // test reads this tower's own flag set just above; Invoke looks Shoot up by
                    // name.
                    Invoke("Shoot", 0.3f);   // Invoque método Shoot e congele o mesmo por 0.3 da sinalização de sua previsão de tiro
                    tower2.GetComponent<Tower_Manager>().Invoke("Shoot", 0.3f);   // Invoque método Shoot e congele o mesmo por 0.3 da sinalização de sua previsão de tiro

                    // Clearing both flags means the pair needs two new hits before firing again.
                    activeTower = false;  // Descativa a flag pois o shoot já foi chamado ent já estar num curso limitado.
                    tower2.GetComponent<Tower_Manager>().activeTower = false;  // Descativa a flag pois o shoot já foi chamado ent já estar num curso limitado.
                }
            }
        }
    }

    // Instancia a bola que destrói o chefão.
    public void Shoot()
    {
        Instantiate(energyBall, towerShoot.position, towerShoot.rotation);   // Acessa o script body e sua localização curso de (direção e local para iniciar o tiro).
        skinLaser.GetComponent<Animator>().SetBool("active", false);   // Desativa a animação de atiração.
    }

}
