/*
 * Deals damage and plays a hit sound when this trigger touches an Enemy-tagged collider or one on
 * layer 13. The amount depends on the hero's combo step: step 1 deals hitPoint and plays
 * attacks[0], step 2 deals hitPoint + 1 and plays attacks[1], and any other step does nothing. A
 * step-1 hit disables the skin's AudioSource, and leaving either kind of collider turns it back
 * on.
 */
using UnityEngine;

public class Attack_Collider : MonoBehaviour
{
    public Transform player;
    public Transform skin;
    public int hitPoint;
    [Header("AudioClips")]
    private AudioSource audioSource;
    [SerializeField] private AudioClip[] attacks;

    // Update is called once per frame
    void Update()
    {
        // The source is assigned here every frame rather than in Start, so audioSource stays null
        // until the first Update has run.
        audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Enemy"))
        {
            // Example: with hitPoint 2, combo step 1 deals 2 damage and step 2 deals 3.
            if(player.GetComponent<Hero_Controller>().comboAttack == 1)
            {
                skin.GetComponent<AudioSource>().enabled = false;
                collision.GetComponent<Character_Manager>().EnemyDamage(hitPoint);
                audioSource.PlayOneShot(attacks[0], 0.5f);
            }
            else if(player.GetComponent<Hero_Controller>().comboAttack == 2)
            {
                collision.GetComponent<Character_Manager>().EnemyDamage(hitPoint+1);
                audioSource.PlayOneShot(attacks[1], 0.5f);
            }
        }
        // This check is separate from the tag check, so a collider that is tagged Enemy and also
        // on layer 13 runs both blocks.
        if(collision.gameObject.layer == 13)
        {
            if(player.GetComponent<Hero_Controller>().comboAttack == 1)
            {
                skin.GetComponent<AudioSource>().enabled = false;
                collision.GetComponent<Objects_Manager>().PlayerDamage(hitPoint);
                audioSource.PlayOneShot(attacks[0], 0.5f);
            }
            else if(player.GetComponent<Hero_Controller>().comboAttack == 2)
            {
                collision.GetComponent<Objects_Manager>().PlayerDamage(hitPoint + 1);
                audioSource.PlayOneShot(attacks[1], 0.5f);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy") || collision.gameObject.layer == 13)
        {
            skin.GetComponent<AudioSource>().enabled = true;
        }
    }
}
