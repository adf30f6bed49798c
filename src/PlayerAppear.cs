/*
 * On player entry, plays the skin's Appear clip facing right and halts the hero, then gives
 * movement back 1.05 s later through a coroutine. The trigger object destroys itself when any
 * collider leaves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAppear : MonoBehaviour
{
    GameObject player;
    GameObject skinPlayer;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        skinPlayer = GameObject.FindGameObjectWithTag("SkinPlayer");
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {    
            skinPlayer.GetComponent<Animator>().Play("Appear");   
            skinPlayer.transform.localScale = new Vector3(1, 1, 1);        
        
            player.GetComponent<Hero_Controller>().rb2D.velocity = Vector2.zero;
            player.GetComponent<Hero_Controller>().StopPlayer();

            // Started by its name string, so the coroutine method must keep the name MovePlayer.
            StartCoroutine("MovePlayer");
        }
    }
    IEnumerator MovePlayer()
    {
        yield return new WaitForSeconds(1.05f);
        player.GetComponent<Hero_Controller>().MovePlayer();
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Destroying this object also stops the coroutine it started, so an exit within 1.05 s
        // means MovePlayer is never called.
        Destroy(this.gameObject);
    }
}
