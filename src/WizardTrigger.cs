/*
 * On player entry, activates the wizard and starts a timed encounter. A coroutine sends two flying
 * wizards with sound, then turns on fire skulls one after another, then three ghosts. At 18.8 s
 * the wizard plays Disappear, and 1.32 s later both the wizard and this trigger are destroyed.
 */
using System.Collections;
using UnityEngine;

public class WizardTrigger : MonoBehaviour
{
    [SerializeField] private GameObject wizard;
    /// <summary>
    /// wizardFly needs at least 2 entries, fireSkulls 7 and ghosts 3, or the indexing in the
    /// coroutine throws.
    /// </summary>
    [SerializeField] private GameObject[] wizardFly;
    [SerializeField] private GameObject[] fireSkulls;
    [SerializeField] private GameObject[] ghosts;
    [SerializeField] private SpriteRenderer wizardSR;
    [SerializeField] private Animator wizardAnim;
    [SerializeField] private float wizardSpeed;
    private bool activeMonsters;

    private void Update()
    {
        if(activeMonsters)
        {
            StartCoroutine("WizardsSkullsGhosts");
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            wizard.SetActive(true);
            activeMonsters = true;
            Invoke("Disappear", 18.8f);
        }
    }
    void Disappear()
    {
        wizardAnim.Play("Disappear");
        Invoke("DestroyWizard", 1.32f);
    }
    void DestroyWizard()
    {
        Destroy(gameObject);
        Destroy(wizard);
    }
    IEnumerator WizardsSkullsGhosts()
    {
        yield return new WaitForSeconds(1.7f);
        //wizard 1 way 1
        wizardFly[0].transform.position += transform.right * wizardSpeed * Time.deltaTime;
        wizardFly[0].GetComponent<AudioSource>().enabled = true;

        yield return new WaitForSeconds(2.5f);
        //wizard 2 way 2        
        wizardFly[1].transform.position += -transform.right * wizardSpeed * Time.deltaTime;
        wizardFly[1].GetComponent<AudioSource>().enabled = true;

        yield return new WaitForSeconds(3.4f);
        // Skulls turn on in the order 0, 2, 1, 3, 4, 5, 6, at 7.6, 9.8, 12.2, 12.4, 12.6, 12.8 and
        // 13.0 s after the coroutine starts.
        fireSkulls[0].SetActive(true);

        yield return new WaitForSeconds(2.2f);
        fireSkulls[2].SetActive(true);

        yield return new WaitForSeconds(2.4f);
        fireSkulls[1].SetActive(true);

        yield return new WaitForSeconds(0.2f);
        fireSkulls[3].SetActive(true);

        yield return new WaitForSeconds(0.2f);
        fireSkulls[4].SetActive(true);

        yield return new WaitForSeconds(0.2f);
        fireSkulls[5].SetActive(true);

        yield return new WaitForSeconds(0.2f);
        fireSkulls[6].SetActive(true);

        yield return new WaitForSeconds(2.9f);
        // The ghosts arrive 15.9 s after the coroutine starts, which is before the 18.8 s
        // Disappear call.
        ghosts[0].SetActive(true);
        ghosts[1].SetActive(true);
        ghosts[2].SetActive(true);

    }
}
