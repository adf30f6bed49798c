/*
 * Patrols the demon back and forth between pointA and pointB, and holds it still whenever its
 * skin's animator is in the Attack state. At zero health it disables itself and its colliders.
 * DemonRange reads scale from here and starts that Attack animation.
 */
using UnityEngine;

public class Demon_Controller : MonoBehaviour
{
    
    //Caminho, velocidade
    public Transform pointA, pointB;
    public float speed = 1f;
    public Transform skin, player;

    [Header("AudioClips")]
   
    public bool goRight;

    private int maxHP;
    public float scale;


    void Start()
    {
        goRight = true;
        maxHP = GetComponent<Character_Manager>().healthPoints;
    }

   
    void Update()
    {
        Movement();
        Death();
    }

    private void Movement(){

        // Returning early freezes the position while Attack plays, so the demon stays in place
        // during a swing.
        if(skin.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attack")){
            
            return;

        }else if(goRight){

            // A negative x scale faces the sprite toward pointA; heading to pointB uses the
            // positive scale.
            transform.localScale = new Vector3(-scale, scale, scale);

            //Verifica se chegou no ponto A
            if(Vector2.Distance(transform.position, pointA.position) < 0.1f){

                // The direction flips on the frame the demon comes within 0.1 units, but that
                // frame's step still moves toward pointA. Travel toward pointB starts on the next
                // frame.
                goRight = false;

            }

            transform.position = Vector2.MoveTowards(transform.position, pointA.position,
            speed * Time.deltaTime);
        }else{

            
            transform.localScale = new Vector3(scale, scale, scale);

            //Verifica se chegou no ponto b
            if(Vector2.Distance(transform.position, pointB.position) < 0.1f){

                goRight = true;

            }

            transform.position = Vector2.MoveTowards(transform.position, pointB.position,
            speed * Time.deltaTime);
        }  
    }

        private void Death(){

        if(GetComponent<Character_Manager>().healthPoints <= 0){
           
            enabled = false;

            skin.GetComponentInChildren<CapsuleCollider2D>().enabled = false; // Desativa o collider de colisão do sprite
            skin.GetComponentInParent<CapsuleCollider2D>().enabled = false; //Desativa o collider da rage, dsativar para poder derrotar por range

            
        }
    }

}
