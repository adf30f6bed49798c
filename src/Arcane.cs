/*
 * Keeps this object pinned to one of two laser towers chosen at start and hides it after 10
 * seconds. While the player overlaps it, it retags the attack object so that tag-based checks stop
 * treating that object as an attack.
 */
using UnityEngine;

public class Arcane : MonoBehaviour
{
    private GameObject tower;
    public int towerNumber;
    private GameObject attackPlayer;
    private float timeSpell;

    void Start(){
        // Random.Range with int arguments excludes the maximum, so towerNumber is 1 or 2.
        towerNumber = Random.Range(1, 3);
        tower = GameObject.Find("LaserShoot" + towerNumber);    
        attackPlayer = GameObject.FindGameObjectWithTag("Attack");
    }

    void Update()
    {
        Movement();
    }

    private void Movement(){
        
        timeSpell += Time.deltaTime;

        transform.position = tower.transform.position;

        if(timeSpell > 10){
            timeSpell = 0;
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        
        if(collision.CompareTag("Player")){

            attackPlayer.gameObject.tag = "NoTag";
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
      
        if(collision.CompareTag("Player")){
            attackPlayer.gameObject.tag = "Attack";
        } 
    }
}
