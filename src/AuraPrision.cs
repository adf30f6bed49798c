/*
 * Each frame, snaps this aura to the player, halts the hero and zeroes its stopTime. It then
 * schedules ReleasePlayer two seconds later, which lets the hero move again and hides the aura.
 */
using UnityEngine;

public class AuraPrision : MonoBehaviour
{
    public Transform player;
    private GameObject boss;



    void Start(){
        boss = GameObject.FindGameObjectWithTag("Boss");
    }

    void Update()
    {
        Prision();
    }

    private void Prision(){

        transform.position = player.position;
        player.GetComponent<Hero_Controller>().StopPlayer();
        player.GetComponent<Hero_Controller>().stopTime = 0;

        Invoke("ReleasePlayer", 2f);
    }

    private void ReleasePlayer(){
        player.GetComponent<Hero_Controller>().MovePlayer();
        gameObject.SetActive(false);

    }
}
