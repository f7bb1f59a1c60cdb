/*
 * Runs a single game session. While the game is started and not finished, Update advances the
 * distance from the road speed, rebuilds the score, raises camera priorities at distance
 * thresholds and drives the road controller's spawns on two timers. InicioXogo and FinalXogo flip
 * the two state flags and notify the interface, sound, road and character controllers. FinalXogo
 * also writes the distance the next run starts from to PlayerPrefs, and Start reads it back.
 * Character references are injected through Personaxe, and the Puntos methods adjust pickup points
 * that Update adds into the score every frame.
 */
using UnityEngine;
using Cinemachine;
using System.Collections.Generic;

public class ControladorXogo : MonoBehaviour
{
    [Header("Control xogo")]
    public bool inicioXogo;
    public bool finalXogo;
    public bool chispasBool;
    public bool pausa;

    [Header("Datos")]
    public float distanciaPercorrida;
    public float avanceEstandar;
    public float puntos;
    public float puntosBase;
    public float puntosPickups;
    float novoSpawn;
    float tempoNovoSpawn;
    float novoSpawnPickup;
    public float tempoNovoSpawnPickup;
    public bool pickups;
    public List<float> recordList;

    [Header("Scripts")]
    public ControladorEstrada controladorEstrada;
    public ControladorPersonaxeUn controladorPersonaxe;
    public ControladorSon controladorSon;
    public ControladorInterfaz controladorInterfaz;
    public Transicions controladorTransicions;

    [Header("Obxectos")]
    public GameObject chispas;
    public Animator chispasAnim;
    public GameObject filtroInvincible;
    public GameObject personaxe;

    [Header("Cámaras")]
    public CinemachineVirtualCamera camaraPrincipal;
    public CinemachineVirtualCamera camaraPrincipalShakeI;
    public CinemachineVirtualCamera camaraPrincipalShakeII;
    public CinemachineVirtualCamera camaraPrincipalPreShake;
    public CinemachineVirtualCamera camaraPrincipalEntreShake;
    public CinemachineVirtualCamera camaraInvincible;
    public CinemachineVirtualCamera camaraMemoria;

    private void Start() 
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // The starting distance is the sum of two PlayerPrefs values that FinalXogo writes.
        // FinalXogo resets distanciaInicial to 0, so after a run only the restart distance counts.
        distanciaPercorrida = PlayerPrefs.GetFloat("distanciaInicial", 0) + PlayerPrefs.GetFloat("distanciaReinicio", 0);
        controladorEstrada.SpawnObxecto();
        // The pickup timer starts at 2.5 s instead of 0, so the first pickup cycle comes 2.5 s
        // sooner than the later ones.
        novoSpawnPickup = 2.5f;

        chispasBool = false;
        pausa = false;

        // This is a one-shot flag: it is applied once and then cleared, so the next scene load
        // does not repeat it.
        if(PlayerPrefs.GetInt("guitarra") == 1)
        {
            controladorPersonaxe.PickupMuni();
            PlayerPrefs.SetInt("guitarra", 0);
        }
    }

    private void Update() 
    {
        if(!inicioXogo)
            {
                if(Input.GetMouseButtonDown(0))
                {
                    Cursor.visible = true;
                }
            }

        if(inicioXogo && !finalXogo)
        {
            Cursor.visible = false;
            float distanciaAnterior = distanciaPercorrida;
            // Distance grows with road speed, avanceEstandar and frame time. The score is rebuilt
            // every frame, so a distance of 2500 gives 50 base points plus whatever pickups added
            // or removed.
            distanciaPercorrida += controladorEstrada.velocidadeAnimacion * avanceEstandar * Time.deltaTime;
            puntosBase = distanciaPercorrida / 50;
            puntos = puntosBase + puntosPickups;

            if(distanciaPercorrida < 100)
            {
                Cursor.lockState = CursorLockMode.Locked;
            }
            // Each threshold raises one more camera. Cinemachine shows the highest priority, so
            // past 6000 the second shake camera at 14 wins over the ones at 11 to 13.
            if(distanciaPercorrida > 3500)
            {
                camaraPrincipalPreShake.Priority = 11;
            }
            if(distanciaPercorrida > 4000)
            {
                camaraPrincipalShakeI.Priority = 12;
            }
            if(distanciaPercorrida > 5000)
            {
                camaraPrincipalEntreShake.Priority = 13;
            }
            if(distanciaPercorrida > 6000)
            {
                camaraPrincipalShakeII.Priority = 14;
            }
            // chispasBool makes the activation happen once, and the finished branch uses it to
            // play the exit trigger once.
            if(distanciaPercorrida > 5000 && !chispasBool)
            {
                chispas.SetActive(true);
                chispasBool = true;
            }

            // The spawn interval shrinks as the road speeds up: at speed 2 an obstacle spawns
            // every 2.5 s. At speed 0 the float division gives infinity, so nothing spawns.
            tempoNovoSpawn = 5 / controladorEstrada.velocidadeAnimacion;

            if(novoSpawn < tempoNovoSpawn)
            {
                novoSpawn += Time.deltaTime;
            }
            else
            {
                novoSpawn = 0;
                controladorEstrada.SpawnObxecto();
            }

            // Every completed cycle spawns filloas. pickups alternates, so a pickup comes on every
            // second cycle, starting with the first if pickups begins false.
            if(novoSpawnPickup < tempoNovoSpawnPickup)
            {
                novoSpawnPickup += Time.deltaTime;
            }
            else
            {
                novoSpawnPickup = 0;
                controladorEstrada.SpawnNovasFilloas();

                pickups = !pickups;

                if(pickups)
                {
                    controladorEstrada.SpawnNovoPickUp();
                }
            }

            // This fires only on the frame the distance crosses 2000. A run that restarts above
            // 2000, for example at 3000, never spawns it.
            if(distanciaAnterior <= 2000 && distanciaPercorrida >= 2000)
            {
                controladorEstrada.SpawnVentolin();
            }
        }
        else if(finalXogo)
        {
            // Holding R reloads the "Xogo" scene through the transition controller.
            if(Input.GetKey("r"))
            {
                controladorTransicions.CargarEscea("Xogo");
            }

            if(chispasBool)
            {
                chispasAnim.SetTrigger("Fora");
                chispasBool = false;
            }
        }
    }

    public void InicioXogo()
    {
        // The flag is set first so that Update's running branch starts on the next frame; the four
        // controllers are then notified in this order.
        inicioXogo = true;
        controladorInterfaz.InicioXogo();
        controladorPersonaxe.InicioXogo();
        controladorSon.InicioXogo();
        controladorEstrada.InicioXogo();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void FinalXogo(string tipoFinal)
    {
        finalXogo = true;
        // Clearing inicioXogo as well keeps Update out of the running branch.
        inicioXogo = false;

        controladorSon.FinalXogo();
        controladorEstrada.FinalXogo();
        controladorInterfaz.FinalXogo(tipoFinal);

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // Priority 25 beats the shake cameras (11 to 14) but not the invincible camera at 50.
        camaraPrincipal.Priority = 25;

        PlayerPrefs.SetFloat("distanciaInicial", 0);
        // Below 15000 the next run starts from half of this one: 8000 gives 4000, and 14000 gives
        // 7000. From 15000 up it is a flat 5000.
        float distanciaReinicio = distanciaPercorrida / 2;

        if(distanciaPercorrida < 15000)
        {
            PlayerPrefs.SetFloat("distanciaReinicio", distanciaReinicio);
        }
        else if(distanciaPercorrida >= 15000)
        {
            PlayerPrefs.SetFloat("distanciaReinicio", 5000);
        }
    }
    
    public void PuntosMais(float cantidade)
    {
        puntosPickups += cantidade;
        controladorSon.PickupFilloas();
        controladorInterfaz.OperacionPuntos(true, cantidade);
    }

    /// <summary>
    /// puntosPickups can go negative. The loss sound is skipped while the character's otomano flag
    /// is set, but the interface still shows the loss.
    /// </summary>
    public void PuntosMenos(float cantidade)
    {
        puntosPickups -= cantidade;
        if(!controladorPersonaxe.otomano)
        {
            controladorSon.PerdaPuntos();
        }
        controladorInterfaz.OperacionPuntos(false, cantidade);
    }

    /// <summary>
    /// This does the same as PuntosMais but without the interface update.
    /// </summary>
    public void PuntosMaisMulti(float cantidade)
    {
        puntosPickups += cantidade;
        controladorSon.PickupFilloas();
    }

    /// <summary>
    /// Priority 50 puts the invincible camera above every priority set here, and 5 drops it back
    /// below them. The impulse of force 3 plays only on activation.
    /// </summary>
    public void Invincible(bool activo)
    {
        if(activo)
        {
            camaraInvincible.Priority = 50;
            filtroInvincible.SetActive(true);
            personaxe.GetComponent<CinemachineImpulseSource>().GenerateImpulse(3f);
        }
        else if(!activo)
        {
            camaraInvincible.Priority = 5;
            filtroInvincible.SetActive(false);
        }
    }

    public void CamaraShake()
    {
        CinemachineImpulseSource cinemachineImpulseSource = personaxe.GetComponent<CinemachineImpulseSource>();
        // The shake strength is random, between 0.5 and 4.2.
        float shakes = Random.Range(.5f, 4.2f);
        cinemachineImpulseSource.GenerateImpulse(shakes);
    }

    public void SonFlash()
    {
        controladorSon.Flash();
    }

    /// <summary>
    /// CreadorCarrilana calls this once it has chosen the active character. It replaces the
    /// references that Update, Invincible and CamaraShake use.
    /// </summary>
    public void Personaxe(GameObject personaxeInput, ControladorPersonaxeUn controladorPersonaxeInput, Animator chispasAnimInput, GameObject chispasInput)
    {
        controladorPersonaxe = controladorPersonaxeInput;
        personaxe = personaxeInput;
        chispas = chispasInput;
        chispasAnim = chispasAnimInput;
    }
}
