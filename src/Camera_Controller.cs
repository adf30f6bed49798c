/*
 * Moves this persistent camera rig each frame according to the active scene's name, which
 * SceneLevel refreshes before the switch in Update reads it. In Level1 the gate's isLocked flag
 * chooses between following the player and gliding to the mini-boss framing point. Arriving there
 * starts the fight: the hero is slowed, the life bar appears, the boss track replaces the level
 * music and the blades start. After the boss's healthPoints reach zero and the gate reopens, the
 * boss track fades out and the level music fades back in. Level2 follows the player and swaps
 * audio sources, and Level3 follows the player until the L3_Platform flag pulls the view to the
 * boss pivot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;   // Utilizado para saber em qual fase estamos

public class Camera_Controller : MonoBehaviour
{

    /// <summary>
    /// Offset added to the player skin's position so the camera aims 2 units above the hero; only y
    /// is set, and only in Start.
    /// </summary>
    private Vector3 yPos; // chamar a camera para ela nao deslocar em x (player nao desloca para esquerda quando entra no tilemaker de retorno)
    private GameObject[] blades;  // Laminas do chefão 1.
    public Transform player;
    public Transform playerSkin;  // Acessando a skin do Player.
    public float speed;  // Configurando velocidade normal da Câmera.
    public float speed2 = 4f; // Configurando velocidade caso die ala boss 1
    private GameObject gate;  // Chamando portão.
    private GameObject mainCam;  // Chamando a câmera principal.
    private GameObject miniBossCam;   // Chamando a câmera do boss 1.
    private GameObject bossCam3;   // Chamando a câmera do boss 3.
    [SerializeField]
    private GameObject audioLevel2;  // Chamando o som principal da fase 2 para ativar.
    private AudioSource musicTheme;   // Acessando componente do Audio.
    public AudioClip audioBoss;   // Adicioando audioClip para o 2 boss.
    private GameObject lifeBar;  // Acessando a barra de vida.
    private GameObject boss;   // Acessando os status comum do boss.
    [SerializeField]
    private string currentLevel;  // Configurando strings de nomes para auxiliar no controle da camera por fase
    [SerializeField]
    private L3_Platform platformL3;  // Chamando o script L3_Plarform e suas variaveis.



    /// <summary>
    /// The tag and name lookups run once here, and DontDestroyOnLoad keeps this object across scene
    /// loads, so Start does not run again. SceneLevel keeps currentLevel current and looks the boss
    /// pivot and the sinking platform up again in each new scene; the other references stay bound to
    /// the objects of the scene where it first started.
    /// </summary>
    void Start()
    {
        // Referência para o objeto de câmera principal na cena
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");  
        musicTheme = mainCam.GetComponent<AudioSource>();   // Referência para o componente AudioSource na câmera principal

        miniBossCam = GameObject.FindGameObjectWithTag("MiniBossCam");  // Objeto câmera boss

        bossCam3 = GameObject.FindGameObjectWithTag("CameraPivot");  // Objeto camera boss 3

        gate = GameObject.FindGameObjectWithTag("Gate");  // Obeto do portão

        boss = GameObject.FindGameObjectWithTag("Boss");  // Referência ao objeto do miniboss

        blades = GameObject.FindGameObjectsWithTag("Blades");  // Referência aos objeto da serra do miniboss


        // Initialize posição da câmera no eixo Y
        yPos = new Vector3(0, 2, 0);

        // Obtém a referência da barra de vida no jogo (objeto com nome específico)
        lifeBar = GameObject.Find("BackgroundLifeBar");

        // Obtém o nome da cena atual
        currentLevel = SceneManager.GetActiveScene().name;

        //garante que o objeto que contem esse script não seja destruido. 
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // Must run before the switch so that a scene change is seen on the first frame of the new
        // scene.
        SceneLevel();  // Chama método SceneLevel a cada frame

        switch (currentLevel)   // Utilizado para controlar eventos específicos de acordo com o level.
        {
            case ("Level1"):    // Caso onde a cena atual é o level 1

                // MoveTowards steps at most speed × deltaTime toward the target and never
                // overshoots; assigning its Vector2 result to transform.position sets z to 0.
                if (!gate.GetComponent<Gate_Controller>().isLocked)  // Condição para se o portão da fase estiver destravado
                {
                    // Camera acompanhando o jogador
                    transform.position = Vector2.MoveTowards(transform.position, playerSkin.position + yPos, speed * Time.deltaTime);

                    // medida da camera x jogador em tempo real
                    if (Vector2.Distance(transform.position, playerSkin.position) > 2.1f)

                    {
                        // The two thresholds leave a band between 2 and 2.1 where speed keeps its
                        // last value: at distance 3 it drops to 7, at 1.5 it jumps to 80, and at
                        // 2.05 it stays whatever it was.
                        speed = 7f;

                    }
                    else if (Vector2.Distance(transform.position, playerSkin.position) <= 2f)  // Caso essa distancia seja menor ou igual a 2.0f
                    {
                        speed = 80f;
                    }

                    // Se o boss estiver morto (healthPoints <= 0), atualiza o som da fase
                    if (boss.GetComponent<Character_Manager>().healthPoints <= 0)
                    {
                        // Diminui gradativamente o som
                        miniBossCam.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.2f;

                        // Caso o audio do boss chegue em 0, ele é desligado e a música de fundo volta.
                        if (miniBossCam.GetComponent<AudioSource>().volume == 0)
                        {
                            // Desabilita o componente AudioSource após reduzir o volume
                            miniBossCam.GetComponent<AudioSource>().enabled = false;

                            // Aumenta o volume da música de fundo até atingir um valor limite
                            musicTheme.volume += Time.deltaTime * 0.2f;

                            // AudioSource clamps volume to the 0–1 range, so the 0.2-per-second
                            // fade above lands exactly on 0 and the equality test succeeds, five
                            // seconds after starting from volume 1. From then on the boss source
                            // stays disabled at 0, while the level music rises at 0.2 per second
                            // and is held at 0.1, reaching that cap in about half a second.
                            if (musicTheme.volume > 0.1f)  // limita o volume em 0.1f;
                            {
                                musicTheme.volume = 0.1f;
                            }


                        }

                    }

                }
                else
                {
                    // Move a câmera suavemente em direção à câmera do MiniBoss
                    transform.position = Vector2.MoveTowards(transform.position, miniBossCam.transform.position, speed2 * Time.deltaTime);

                    // Verifica se a câmera está próxima o suficiente da posição do boss
                    if (Vector2.Distance(transform.position, miniBossCam.transform.position) < 0.2f)
                    {
                        // Ajusta a velocidade do jogador controlada pelo script Hero_Controller
                        player.GetComponent<Hero_Controller>().speed = 5f;

                        // Ativa a barra de vida na cena
                        lifeBar.GetComponent<Animator>().SetBool("Active", true);

                        // Desliga o som da música de fundo
                        musicTheme.volume = 0f;

                        // Ativa a câmera do MiniBoss (som do boss)
                        miniBossCam.GetComponent<AudioSource>().enabled = true;

                        // Ativa um script específico para ativar as serras
                        foreach (GameObject serra in blades)
                        {
                            // Everything in this block repeats on every frame the camera stays
                            // within 0.2 of the framing point, so the music is held at 0 and the
                            // blades stay enabled for as long as the gate is locked; each object
                            // tagged Blades must carry a Blade component.
                            serra.GetComponent<Blade>().enabled = true;
                        }

                    }
                }
                break;

            case ("Level2"):  // Caso onde a cena atual é o level 2
                // Camera acompanhando o jogador
                transform.position = Vector2.MoveTowards(transform.position, playerSkin.position + yPos, speed * Time.deltaTime);

                // Both lines are re-applied on every Level2 frame, not just once on entry.
                mainCam.GetComponent<AudioSource>().enabled = false;   // Desabilita o som principal
                audioLevel2.gameObject.SetActive(true);  // Ativa o som da fase 2

                break;

            case ("Level3"): // Caso onde a cena atual é o level 3

                // moveCam is read every frame, so clearing it returns the view to following the
                // player; the pan toward the boss pivot uses a fixed 3 units per second.
                if (platformL3.moveCam)   // Puxa a camera para o centro para visualizar os bosses.
                {
                    // Move a camera gradualmente na direção de bossCam3
                    transform.position = Vector2.MoveTowards(transform.position, bossCam3.transform.position, 3f * Time.deltaTime);

                }
                else
                {

                    // Camera acompanhando o jogador
                    transform.position = Vector2.MoveTowards(transform.position, playerSkin.position + yPos, speed * Time.deltaTime);
                }

                break;

        }
    }


    /// <summary>
    /// Runs every frame but acts only when the scene name changes, and then resets the orthographic
    /// size to 7 on the MainCamera found in Start and finds the new scene's pivot and L3_Platform.
    /// </summary>
    private void SceneLevel()    // Atualiza o estado de câmera por level
    {
        // Verifica se Scena atual é diferente do nome armazenado em currentlevel
        if (!currentLevel.Equals(SceneManager.GetActiveScene().name))
        {
            currentLevel = SceneManager.GetActiveScene().name;    // Atualiza a variável currentLevel com o nome da cena atual
            mainCam.GetComponent<Camera>().orthographicSize = 7f;    // Ajusta o tamanho da câmera no mundo 2D
            bossCam3 = GameObject.FindGameObjectWithTag("CameraPivot");
            platformL3 = FindObjectOfType<L3_Platform>();
        }
    }
}
