/*
 * Runs a stationary boss whose attacks depend on its Character_Manager health. Each Update checks
 * death first, then attacks, then turns the skin to face the player. At health 8, 6, 4 and 2 it
 * fires spell 0 once per value. Below 9 it also fires spell 1 whenever the hero's stopTime passes
 * 3, and fires spell 2's projectile each time attackTime passes thunderArcaneTime, which shrinks
 * from 8 to 3.5 seconds as health drops. At zero health it ends the blades, spawns a skull once,
 * activates the gear, hides the life bar, disables the gate trigger and reveals the hearts and the
 * archer trigger.
 */
using UnityEngine;

public class MiniBoss_Controller : MonoBehaviour
{
    /// <summary>
    /// Index 0 fires at the health thresholds, index 1 when the hero's stopTime exceeds 3, and
    /// index 2 on the thunderArcaneTime timer.
    /// </summary>
    public Transform[] spells = new Transform[3];
    /// <summary>
    /// Interval for spell 2. The threshold cases lower it to 6, 5 and 3.5 at health 6, 4 and 2.
    /// </summary>
    private float thunderArcaneTime = 8f;
    public bool onceTime = false;
    /// <summary>
    /// Shared timer: the threshold cases and the spell-2 timer both add Time.deltaTime to it, and
    /// both reset it to zero.
    /// </summary>
    public float attackTime;
    public bool activeGear = false;
    public bool death = false;
    private GameObject player;
    private GameObject skin;
    private GameObject gear;
    private GameObject lifeBar;
    private GameObject[] blades;
    private GameObject gateTrigger;
    [SerializeField]private GameObject archerTrigger;
    public GameObject[] dropHeart;
    public GameObject deathSkull;

    // Start is called before the first frame update
    void Start()
    {
        // Start resets these public flags, so any values set for them in the Inspector are
        // overwritten.
        onceTime = false;
        death = false;
        activeGear = false;
        // Find works by name, so the scene needs active objects named GateTrigger, Gear,
        // BackgroundLifeBar and SkinMiniBoss. The blades are every Blades-tagged object active at
        // this point.
        gateTrigger = GameObject.Find("GateTrigger");
        player = GameObject.FindGameObjectWithTag("Player");
        blades = GameObject.FindGameObjectsWithTag("Blades");
        gear = GameObject.Find("Gear");
        lifeBar = GameObject.Find("BackgroundLifeBar");
        skin = GameObject.Find("SkinMiniBoss");
    }

    // Update is called once per frame
    void Update()
    {
        Death();
        Attack();
        Movement();
    }

    //Row 
    private void Death()
    {
        if (GetComponent<Character_Manager>().healthPoints <= 0)
        {
            foreach (GameObject blade in blades)
            {
                blade.GetComponent<Blade>().Death();
            }

            // Disabling the component stops later Update calls, so this branch runs in the frame
            // health first reaches zero or below.
            enabled = false;
            GetComponent<CapsuleCollider2D>().enabled = false;
            if (death == false)
            {
                Instantiate(deathSkull, transform.position, transform.rotation);
                death = true;
            }
            gear.GetComponentInChildren <Animator>().SetBool("active", true);
            activeGear = true;
            lifeBar.GetComponent<Animator>().SetBool("NoActive", true);
            gateTrigger.GetComponent<BoxCollider2D>().enabled = false;
            foreach (GameObject dropH in dropHeart)
            {
                dropH.SetActive(true);
            }
            
                archerTrigger.gameObject.SetActive(true);
        }
    }

    //Row
    private void Attack()
    {

        //1st Act
        switch (GetComponent<Character_Manager>().healthPoints)
        {
            // Health values 8, 6, 4 and 2 each fire spell 0 once; onceTime alternates false, true,
            // false, true so that each threshold is only met once.
            case 8:
                // A case fires only if onceTime holds the value the previous even threshold left.
                // If health skips from 8 to 4, the case at 4 finds onceTime still true and does
                // not fire.
                attackTime += Time.deltaTime;
                if (onceTime == false && attackTime > 0.3f)
                {
                    //Attacks
                    GetComponentInChildren<Animator>().Play("Attack");
                    spells[0].gameObject.SetActive(true);
                    onceTime = true;
                    attackTime = 0;

                }
                break;
            case 6:
                attackTime += Time.deltaTime;
                if (onceTime == true && attackTime > 0.3f)
                {
                    //Attacks
                     GetComponentInChildren<Animator>().Play("Attack");
                    spells[0].gameObject.SetActive(true);
                    onceTime = false;
                    attackTime = 0;
                    // Each later threshold also shortens the spell-2 interval.
                    thunderArcaneTime = 6f;
                  
                }
                break;
            case 4:
                attackTime += Time.deltaTime;
                if (onceTime == false && attackTime > 0.3f)
                {
                    //Attacks
                    GetComponentInChildren<Animator>().Play("Attack");
                    spells[0].gameObject.SetActive(true);
                    onceTime = true;
                    attackTime = 0;
                    thunderArcaneTime = 5f;
                }
                break;
            case 2:
                attackTime += Time.deltaTime;
                if (onceTime == true && attackTime > 0.3f)
                {
                    //Attacks
                    GetComponentInChildren<Animator>().Play("Attack");
                    spells[0].gameObject.SetActive(true);
                    onceTime = false;
                    attackTime = 0;
                    thunderArcaneTime = 3.5f;
                }

                break;
            default:
             
                break;
        }
        
       
        //Combo 2nd act
        if (player.GetComponent<Hero_Controller>().stopTime > 3f && GetComponent<Character_Manager>().healthPoints < 9)
        {
            GetComponentInChildren<Animator>().Play("Attack");
            spells[1].gameObject.SetActive(true);
            // Resetting the hero's stopTime to 0 keeps spell 1 from firing again until that value
            // climbs past 3 once more.
            player.GetComponent<Hero_Controller>().stopTime = 0;
        }
        
        //Thunder Projectile 3rd act
        if (GetComponent<Character_Manager>().healthPoints < 9)
        {
            // This is a second deltaTime added on frames when a threshold case has also added one,
            // so at health 8, 6, 4 or 2 the timer runs at double rate. Example: at health 6 with
            // thunderArcaneTime 6, spell 2 fires after about 3 seconds.
            attackTime += Time.deltaTime;
            if (attackTime > thunderArcaneTime)
            {
                GetComponentInChildren<Animator>().Play("Attack2");
                spells[2].gameObject.SetActive(true);
                spells[2].gameObject.GetComponent<Spell3>().SpellProjectile();
                attackTime = 0;
            }
        }
    }
    
    //Row
    private void Movement()
    {
        // The skin's x scale mirrors the sprite: -1 when the player is to the left, 1 when to the
        // right, and unchanged when the x values are equal.
        if(transform.position.x > player.transform.position.x)
        {
            skin.GetComponent<Transform>().localScale = new Vector3(-1, 1, 1);
        }
        else if(transform.position.x < player.transform.position.x)
        {
            skin.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        }
    }
}
