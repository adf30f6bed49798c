/*
 * Homes a spawned energy ball on the object tagged Boss, aiming 1.5 units above its pivot. Within
 * 0.1 of that point it damages the boss by hitPoint, spawns the particle effect and destroys
 * itself. The ball's animation triggers AudioPlay.
 */
using UnityEngine;

public class EnergyBall : MonoBehaviour
{
    private GameObject miniboss;   // Node do chefão
    private Vector3 yAdd;  // Ajustar eixo Y party

    [SerializeField]
    private float speed;   // Velocidade da bola

    [SerializeField]
    private int hitPoint;   // Sofredor de dano o chefão

    [SerializeField]
    private ParticleSystem effect;   // Efeito de destruição

    private AudioSource audioSource;   // Som da bola
    public AudioClip audioEnergy;   // Audioclip

    // Utilizar componente de áudio assim que for Start
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    
    void Update()
    {
        Movement();   // Puxa método movimento
        // Must follow Movement, which assigns the miniboss reference that this check reads.
        Destroy();   // Puxa método destroy
    }

    // Método para a bola se movimentar em direção ao node do chefão
    private void Movement()
    {
        // The boss is looked up again every frame, so the ball follows whichever object carries
        // the tag at that moment.
        miniboss = GameObject.FindGameObjectWithTag("Boss");   // Acessando o node do chefão
        yAdd.y = 1.5f;    // Adicionando um ajuste de posição em Y da bola.

        // Movimenta a bola em direção ao boss
        transform.position = Vector2.MoveTowards(transform.position, miniboss.transform.position + yAdd, speed * Time.deltaTime);
    }

    // Método para destruir a bola de energia quando atingir o chefão
    private void Destroy()
    {
        // Se a bola atingir o boss (próximo o suficiente)
        if (Vector2.Distance(transform.position, miniboss.transform.position + yAdd) < 0.1f)
        {
            miniboss.GetComponent<Character_Manager>().EnemyDamage(hitPoint);  // Aplica dano ao chefão
            Instantiate(effect, transform.position, transform.rotation);  // Instancia efeito
            Destroy(gameObject);  // Destrói a bola de energia 
        }
    }

    //  ** Animator do componente da bola
    // Toca som da bola de energia
    private void AudioPlay()   
    {
        // Plays the clip once at 3 percent volume on the ball's own source.
        audioSource.PlayOneShot(audioEnergy, 0.03f);  
    }


}
