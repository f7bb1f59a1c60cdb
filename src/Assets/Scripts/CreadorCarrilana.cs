/*
 * Chooses which character object the run uses and wires it into the other controllers. Start reads
 * the "carrilana" PlayerPrefs index to pick one of nine lists, then a random entry within it. It
 * activates that object and collects its controller, sprite, animator and chispas object.
 * CargarVariables then hands those references to the game, interface and road controllers, the
 * character controller and its SaltoVelocidade, after which this object removes itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class CreadorCarrilana : MonoBehaviour
{
    public List<GameObject> basicas;
    public List<GameObject> clasicos;
    public List<GameObject> bolidos;
    public List<GameObject> barris;
    public List<GameObject> vinhos;
    public List<GameObject> ataudes;
    public List<GameObject> picapedras;
    public List<GameObject> cabras;
    public List<GameObject> homers;

    public GameObject personaxe;
    public GameObject chispasPersonaxe;
    public ParticleSystem particolas;

    public Animator personaxeAnimator;
    public SpriteRenderer personaxeSprite;

    public ControladorPersonaxeUn controladorPersonaxe;
    public CinemachineVirtualCamera camaraAgachado;
    public ControladorXogo controladorXogo;
    public ControladorInterfaz controladorInterfaz;
    public ControladorEstrada controladorEstrada;
    public ControladorSon controladorSon;
    public ControladorGuardado controladorGuardado;

    private void Start() 
    {
        // Integer Random.Range excludes the upper bound, so this is 0 or 1. Each list therefore
        // needs at least two entries, and only the first two are ever used.
        int random = Random.Range(0, 2);
        // Indexes 0 to 8 select a list; any other value leaves personaxe as assigned in the
        // inspector.
        int carrilana = PlayerPrefs.GetInt("carrilana", 0);

        if(carrilana == 0)
        {
            basicas[random].SetActive(true);
            personaxe = basicas[random];
        }
        if(carrilana == 1)
        {
            clasicos[random].SetActive(true);
            personaxe = clasicos[random];
        }
        if(carrilana == 2)
        {
            bolidos[random].SetActive(true);
            personaxe = bolidos[random];
        }
        if(carrilana == 3)
        {
            barris[random].SetActive(true);
            personaxe = barris[random];
        }
        if(carrilana == 4)
        {
            vinhos[random].SetActive(true);
            personaxe = vinhos[random];
        }
        if(carrilana == 5)
        {
            ataudes[random].SetActive(true);
            personaxe = ataudes[random];
        }
        if(carrilana == 6)
        {
            picapedras[random].SetActive(true);
            personaxe = picapedras[random];
        }
        if(carrilana == 7)
        {
            cabras[random].SetActive(true);
            personaxe = cabras[random];
        }
        if(carrilana == 8)
        {
            homers[random].SetActive(true);
            personaxe = homers[random];
        }

        controladorPersonaxe = personaxe.GetComponent<ControladorPersonaxeUn>();
        personaxeSprite = personaxe.GetComponentInChildren<SpriteRenderer>();
        personaxeAnimator = personaxe.GetComponentInChildren<Animator>();
        // The chispas object comes from the character's own controller, so this line must follow
        // the GetComponent call that sets controladorPersonaxe.
        chispasPersonaxe = controladorPersonaxe.chispas;

        CargarVariables();
    }

    public void CargarVariables()
    {
        controladorXogo.Personaxe(personaxe, controladorPersonaxe, chispasPersonaxe.GetComponent<Animator>(), chispasPersonaxe);
        controladorInterfaz.Personaxe(controladorPersonaxe);
        controladorEstrada.Personaxe(controladorPersonaxe);
        // The character controller receives all the shared controllers, the crouch camera and the
        // particle system in one call.
        controladorPersonaxe.Personaxe(controladorXogo, controladorGuardado, controladorSon, controladorInterfaz, controladorEstrada, camaraAgachado, particolas);
        personaxe.GetComponent<SaltoVelocidade>().Personaxe(controladorEstrada, personaxeAnimator);
        // All the work happens in Start, so the creator's object is destroyed 3 seconds later.
        Destroy(this.gameObject, 3);
    }
}
