/*
 * Drives the player's cart across three lanes and the verges on either side. Each frame it reads
 * keyboard and mouse input to change lane, crouch, jump and throw the guitar, and it reacts to
 * trigger contacts from pickups and obstacles. The lane lives in carril, and every move, jump and
 * delayed coroutine rewrites the sortingOrder of the five stacked sprites so the cart draws at the
 * right depth among the road layers. Lives, jump charges, the held guitar and the timed
 * invincibility boost are fields that drive calls to the game, sound and interface controllers for
 * points, sounds and game over. Input is ignored until InicioXogo sets inicioXogo, and it stops
 * once FinalXogo sets finalXogo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class ControladorPersonaxeUn : MonoBehaviour
{
    [Header("Posicións da carrilana na estrada")]
    public Vector3 posCunetaLonxe;
    public Vector3 posCarrilLonxe;
    public Vector3 posCarrilMedio;
    public Vector3 posCarrilPreto;
    public Vector3 posCunetaPreto;
    [Header("Estadísticas")]
    public int carril;
    public int capaSprite;
    /// <summary>
    /// 1 without a saved shield, 2 with it; each hit outside invincibility takes one.
    /// </summary>
    public int vida;
    public bool agachado;
    /// <summary>
    /// Jump charges, capped at 3 by PickupSalto; each Salto spends one.
    /// </summary>
    public int ventolins;
    public bool saltando;
    /// <summary>
    /// Seconds since the current jump began; the jump ends once this passes maxTempoSalto.
    /// </summary>
    public float tempoSalto;
    public float maxTempoSalto;
    public bool guitarra;
    public bool otomano;
    /// <summary>
    /// Seconds of invincibility left, counted down in Update.
    /// </summary>
    public float tempoOtomano;
    /// <summary>
    /// These three counters make the first pickup of each kind call its interface method once.
    /// </summary>
    public int guitarraConta;
    public int saltoConta;
    public int otomanoConta;
    [Header("Compoñentes personaxe")]
    public SpriteRenderer spritePersonaxe;
    public GameObject spriteReforzadaObx;
    public SpriteRenderer spriteReforzada;
    public SpriteRenderer spriteVentolinS;
    public SpriteRenderer spriteGuitarraS;
    public SpriteRenderer spriteOtomanoS;
    public GameObject spriteVentolin;
    public GameObject spriteGuitarra;
    public GameObject spriteOtomano;
    public BoxCollider colliderDePe;
    public BoxCollider colliderAbaixo;
    public Animator animator;
    public Animator impactoTrigo;
    public Animator impactoGaivota;
    public Animator filloasCaen;
    public GameObject chispas;
    public ParticleSystem particulasInvincible;
    public CinemachineVirtualCamera camaraAgachado; 
    public CinemachineVirtualCamera camaraMemoria;
    public CinemachineVirtualCamera camaraAdiantarse;
    [Header("Scripts")]
    public ControladorXogo controladorXogo;
    public ControladorGuardado controladorGuardado;
    public ControladorEstrada controladorEstrada;
    public ControladorSon controladorSon;
    public LanzadorGuitarra lanzadorGuitarra;
    public ControladorInterfaz controladorInterfaz;
    [Header("Control xogo")]
    public bool inicioXogo;
    public bool finalXogo;
    public bool memoria;
    public int carrilana;
    public bool adiantarse;

    void Start()
    {
        // Establece posicion e vida segundo o escudo gardado
        this.transform.position = posCarrilMedio;
        carril = 2;
        // PlayerPrefs.GetInt returns 0 when no shield was saved, so that case and any value of
        // zero or less give one life; any positive value gives a second life and shows the
        // reinforced sprite.
        if(PlayerPrefs.GetInt("escudo") <= 0)
        {
            vida = 1;
        }
        else
        {
            vida = 2;
            spriteReforzadaObx.SetActive(true);
            controladorInterfaz.ReforzoCarrilanaSi();
        }
        // Stored cart choice, 0 when nothing was saved.
        carrilana = PlayerPrefs.GetInt("carrilana",0);
        particulasInvincible.Stop();
    }

    void Update()
    {
        // Mentres non morre, botoncitos pa berlo xa
        if (finalXogo == false)
        {
            if (inicioXogo == true)
            {
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    // Lane changes are blocked while airborne or crouching.
                    if(saltando == false && agachado == false)
                    {
                        CambioCarrilEsquerda();
                    }
                }
                if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
                { 
                    if(saltando == false && agachado == false)
                    {
                        CambioCarrilDereita();
                    }

                }
                // Crouching needs the key held and no jump in progress; any other frame restores
                // the standing collider and the crouch camera priority, and resets time scale
                // unless adiantarse is set.
                if (saltando == false && (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)))
                {
                    Agachar();
                }
                else
                {
                    colliderDePe.enabled = true;
                    animator.SetBool("Agachado", false);
                    agachado = false;
                    if (adiantarse == false)
                    {
                        Time.timeScale = 1f;
                    }
                    camaraAgachado.Priority = 1;
                }
                // Tempo de salto adaptable as velocidades
                maxTempoSalto = 1.25f * 0.9f / controladorEstrada.velocidadeAnimacion;
                // Space restarts the timer through Salto, which only acts if a charge is left;
                // otherwise the timer climbs until it passes the limit and then stops there.
                if (Input.GetKeyDown(KeyCode.Space) && agachado == false)
                {
                    Salto();
                }
                else if (tempoSalto < maxTempoSalto)
                {
                    tempoSalto = tempoSalto + Time.deltaTime;
                }
                // Final do salto
                if (tempoSalto > maxTempoSalto)
                {
                    // Because the timer rests just above the limit, this block runs on every frame
                    // after a jump, re-enabling the lower collider and re-applying these ground
                    // orders for the current lane.
                    colliderAbaixo.enabled = true;
                    saltando = false;
                    if(carril == 1)
                    {
                        spritePersonaxe.sortingOrder = 60;
                        spriteOtomanoS.sortingOrder = 61;
                        spriteGuitarraS.sortingOrder = 62;
                        spriteVentolinS.sortingOrder = 63;
                        spriteReforzada.sortingOrder = 64;
                    }
                    if(carril == 2)
                    {
                        spritePersonaxe.sortingOrder = 110;
                        spriteOtomanoS.sortingOrder = 111;
                        spriteGuitarraS.sortingOrder = 112;
                        spriteVentolinS.sortingOrder = 113;
                        spriteReforzada.sortingOrder = 114;
                    }
                    if(carril == 3)
                    {
                        spriteOtomanoS.sortingOrder = 251;
                        spritePersonaxe.sortingOrder = 250;
                        spriteGuitarraS.sortingOrder = 252;
                        spriteVentolinS.sortingOrder = 253;
                        spriteReforzada.sortingOrder = 254;
                    }
                }
                // Finalizamos memoria
                if (memoria == true)
                {
                    float test = 0f + Time.deltaTime;
                    if(test >= -5f)
                    {
                    memoria = false;
                    }
                }
            }
        }
        // Guitar throw on C or the left mouse button, under the same started-and-not-over
        // condition as the other controls.
        if(inicioXogo == true && finalXogo == false)
        {
            if(Input.GetKeyDown(KeyCode.C) || Input.GetMouseButtonDown(0))
            {
                LanzamentoGuitarra();
            }
        }
        // The countdown runs whatever the game state; once it reaches zero, every later frame
        // turns the boost visuals off and tells ControladorXogo that invincibility is off.
        if(tempoOtomano > 0f)
        {
            tempoOtomano = tempoOtomano - Time.deltaTime;
        }
        else if(tempoOtomano <= 0f)
        {
            otomano = false;
            spriteOtomano.SetActive(false);
            controladorXogo.Invincible(false);
            particulasInvincible.Stop();
        }
    }

    /// <summary>
    /// Position and sorting orders come from the lane being left, and only then is carril
    /// decremented. For example, from lane 2 the cart moves to posCarrilLonxe with orders 60–64 and
    /// carril becomes 1. From lane 1 it goes onto the far verge and ends the game with "cuneta".
    /// </summary>
    public void CambioCarrilEsquerda()
    {   // Cambio de posición a esquerda e mudanza de capa entre caminos
        if(carril == 1)
        {
            this.transform.position = posCunetaLonxe;
            spritePersonaxe.sortingOrder = 25;
            spriteOtomanoS.sortingOrder = 26;
            spriteGuitarraS.sortingOrder = 27;
            spriteVentolinS.sortingOrder = 28;
            spriteReforzada.sortingOrder = 29;
            FinalXogo("cuneta");
        }
        else if(carril == 2)
        {
            this.transform.position = posCarrilLonxe;
            spritePersonaxe.sortingOrder = 60;
            spriteOtomanoS.sortingOrder = 61;
            spriteGuitarraS.sortingOrder = 62;
            spriteVentolinS.sortingOrder = 63;
            spriteReforzada.sortingOrder = 64;
        }
        else if(carril == 3)
        {
            this.transform.position = posCarrilMedio;
            spritePersonaxe.sortingOrder = 110;
            spriteOtomanoS.sortingOrder = 111;
            spriteGuitarraS.sortingOrder = 112;
            spriteVentolinS.sortingOrder = 113;
            spriteReforzada.sortingOrder = 114;
        }
        // Disminuimos o numero de carril
        carril = carril - 1;
    }

    /// <summary>
    /// Mirror of CambioCarrilEsquerda. From lane 2 the cart moves to posCarrilPreto with orders
    /// 160–164 and carril becomes 3. From lane 3 it goes onto the near verge and ends the game with
    /// "cuneta".
    /// </summary>
    public void CambioCarrilDereita()
    {
        // Cambio de posición a dereita e mudanza de capa entre caminos
        if (carril == 1)
        {
            this.transform.position = posCarrilMedio;
            spriteOtomanoS.sortingOrder = 111;
            spritePersonaxe.sortingOrder = 110;
            spriteGuitarraS.sortingOrder = 112;
            spriteVentolinS.sortingOrder = 113;
            spriteReforzada.sortingOrder = 114;
        }
        else if (carril == 2)
        {
            this.transform.position = posCarrilPreto;
            spriteOtomanoS.sortingOrder = 161;
            spritePersonaxe.sortingOrder = 160;
            spriteGuitarraS.sortingOrder = 162;
            spriteVentolinS.sortingOrder = 163;
            spriteReforzada.sortingOrder = 164;
        }
        else if (carril == 3)
        {
            this.transform.position = posCunetaPreto;
            spritePersonaxe.sortingOrder = 250;
            spriteOtomanoS.sortingOrder = 251;
            spriteGuitarraS.sortingOrder = 252;
            spriteVentolinS.sortingOrder = 253;
            spriteReforzada.sortingOrder = 254;
            FinalXogo("cuneta");
        }
        // Incrementamos o numero de carril
        carril = carril + 1;
    }

    /// <summary>
    /// Does nothing without a jump charge. Otherwise it disables the lower collider while airborne,
    /// restarts the timer Update uses to end the jump, lifts the sprites to airborne orders, and
    /// has ActualizarCapa change them again after 0.5 s.
    /// </summary>
    public void Salto()
    {   
        // Gas de Ventolin a máis non un can a menos
        if(ventolins > 0)
        {
            colliderAbaixo.enabled = false;
            animator.SetTrigger("Salto");
            tempoSalto = 0;
            saltando = true;
            // Cambiamos a capa mentres estamos no aire
            if(carril == 1)
            {
                spritePersonaxe.sortingOrder = 140;
                spriteOtomanoS.sortingOrder = 141;
                spriteGuitarraS.sortingOrder = 142;
                spriteVentolinS.sortingOrder = 143;
                spriteReforzada.sortingOrder = 144;
            }
            if(carril == 2)
            {
                spritePersonaxe.sortingOrder = 190;
                spriteOtomanoS.sortingOrder = 191;
                spriteGuitarraS.sortingOrder = 192;
                spriteVentolinS.sortingOrder = 193;
                spriteReforzada.sortingOrder = 194;
            }
            if(carril == 3)
            {
                spritePersonaxe.sortingOrder = 250;
                spriteOtomanoS.sortingOrder = 251;
                spriteGuitarraS.sortingOrder = 252;
                spriteVentolinS.sortingOrder = 253;
                spriteReforzada.sortingOrder = 254;
            }
            StartCoroutine(ActualizarCapa());
            ventolins --;
            // Spending the last charge hides the inhaler sprite 0.75 s later through ForaVentolin.
            if(ventolins <= 0)
            {
                StartCoroutine(ForaVentolin());
            }
        }
    }

    /// <summary>
    /// Called on every frame the crouch key is held. It slows global time to 0.93 and raises the
    /// crouch camera to priority 30, both of which Update undoes when the key is released.
    /// </summary>
    public void Agachar()
    {
        agachado = true;
        colliderDePe.enabled = false;
        animator.SetBool("Agachado", true);
        Time.timeScale = 0.93f;
        camaraAgachado.Priority = 30;
    }


    public void PickupPuntos(float puntos)
    {
        controladorXogo.PuntosMais(puntos);
    }

    /// <summary>
    /// Always shows the guitar sprite and plays the pickup sound. The first guitar scores 5 points,
    /// while one picked up when already holding a guitar scores 10; only one guitar is held at a
    /// time.
    /// </summary>
    public void PickupMuni()
    {
        if(guitarraConta <= 0)
        {
            controladorInterfaz.ControlGuitarra();
            guitarraConta ++;
        }
        spriteGuitarra.SetActive(true);
        if(guitarra == false)
        {
            guitarra = true;
            PickupPuntos(5f);
        } 
        else
        {
            PickupPuntos(10f);
        }
        controladorSon.PickupFilloas();
    }

    public void LanzamentoGuitarra()
    {
        // Needs a held guitar and at least one life; the flag is cleared first, so each further
        // throw needs a new pickup.
        if(guitarra == true && vida >= 1)
        {
            guitarra = false;
            lanzadorGuitarra.LanzamentoGuitarra();
            controladorSon.LanzamentoGuitarra();
        }
    }

    public void PickupSalto()
    {
        if(saltoConta <= 0)
        {
            controladorInterfaz.ControlSalto();
            saltoConta ++;
        }
        // Below 3 charges a pickup adds one, shows the inhaler and scores 3; at 3 it adds nothing
        // and scores 10.
        if(ventolins < 3)
        {
            ventolins ++;
            spriteVentolin.SetActive(true);
            PickupPuntos(3f);
        } 
        else if(ventolins >= 3)
        {
            PickupPuntos(10f);
        }
    }

    public void BoostOtomano()
    {
        if(otomanoConta <= 0)
        {
            controladorInterfaz.ControlOtomano();
            otomanoConta ++;
        }
        otomano = true;
        spriteOtomano.SetActive(true);
        // Duration shrinks with speed: at road speed 1, velocidadeSon is 0.05, so the boost lasts
        // 20 / 1.05 ≈ 19 s. A new boost resets the timer to full.
        tempoOtomano = 20f /(controladorSon.velocidadeSon + 1);
        PickupPuntos(50f);
        controladorSon.InvincibleSon();
        controladorXogo.Invincible(true);
        particulasInvincible.Play();
    }

    public void Memoria()
    {
        // Only acts while memoria is set: it raises the memory camera to priority 35 and clears
        // the flag.
        if(memoria == true)
        {
            camaraMemoria.Priority = 35;
            memoria = false;
        }
    }

    public void GolpeObstaculo(int capaObstaculo, string tipoObs, GameObject obxecto)
    {   // Morte se non temos escudo
        if(otomano == false)
        {
            // With the shield (vida 2 or more), a hit spends it: the shield sprite is hidden, the
            // saved shield is cleared so later runs start with one life, and ReinicioPos(0) is
            // called on the obstacle. vida drops in either case, and at 0 the game ends with the
            // end type chosen by layer (10 ground, 11 aerial).
            if(vida >= 2)
            {
                spriteReforzadaObx.SetActive(false);
                PlayerPrefs.SetInt("escudo", 0);
                controladorInterfaz.ReforzoCarrilanaNon();
                obxecto.GetComponent<VelocidadePickup>().ReinicioPos(0);
            }
            vida --;
            if(vida <= 0)
            {
                if(capaObstaculo == 10)
                {
                    FinalXogo("obsChan");
                }
                if(capaObstaculo == 11)
                {
                    FinalXogo("obsAereo");
                }
            }
            // Every unprotected hit, fatal or not, drops pancakes and subtracts 3 points.
            filloasCaen.SetTrigger("Caen");
            controladorXogo.PuntosMenos(3f);
        }

        // Impact effects, sounds and camera shake play for every hit, invincible or not; while
        // invincible, the hit instead scores 3 and the obstacle gets ReinicioPos(0).
        if(tipoObs == "obstaculoChan")
        {
            impactoTrigo.SetTrigger("Efecto");
        }
        if(tipoObs == "obstaculoAereo")
        {
            impactoGaivota.SetTrigger("Efecto");
            controladorSon.GolpeGaivota();
        }
        if(otomano == true)
        {
            PickupPuntos(3f);
            obxecto.GetComponent<VelocidadePickup>().ReinicioPos(0);
        }
        controladorSon.GolpeObstaculo();
        controladorXogo.CamaraShake();
    }

    public IEnumerator ForaVentolin()
    {
        yield return new WaitForSeconds(0.75f);
        spriteVentolin.SetActive(false);
    }

    /// <summary>
    /// Half a second after a jump starts, this sets the sorting orders for the lane held at that
    /// moment; lanes cannot change mid-jump.
    /// </summary>
    public IEnumerator ActualizarCapa()
    {
        yield return new WaitForSeconds (0.5f);
        if(carril == 1)
        {
            spritePersonaxe.sortingOrder = 110;
            spriteOtomanoS.sortingOrder = 111;
            spriteGuitarraS.sortingOrder = 112;
            spriteVentolinS.sortingOrder = 113;
            spriteReforzada.sortingOrder = 114;
        }
        if(carril == 2)
        {
            spritePersonaxe.sortingOrder = 160;
            spriteOtomanoS.sortingOrder = 161;
            spriteGuitarraS.sortingOrder = 162;
            spriteVentolinS.sortingOrder = 163;
            spriteReforzada.sortingOrder = 164;
        }
        if(carril == 3)
        {
            spriteOtomanoS.sortingOrder = 251;
            spritePersonaxe.sortingOrder = 250;
            spriteGuitarraS.sortingOrder = 252;
            spriteVentolinS.sortingOrder = 253;
            spriteReforzada.sortingOrder = 254;
        }
    }

    /// <summary>
    /// Routes trigger contacts by layer: 13 gives one point, 10 and 11 are obstacles, 14 is a
    /// guitar, 15 a jump charge and 16 the invincibility boost; other layers are ignored. An
    /// obstacle must carry VelocidadePickup, whose tipoObxecto picks the impact effect.
    /// </summary>
    public void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.layer == 13)
        {
            PickupPuntos(1f);
        }
        if(coll.gameObject.layer == 10 || coll.gameObject.layer == 11)
        {
            GolpeObstaculo(coll.gameObject.layer, coll.gameObject.GetComponent<VelocidadePickup>().tipoObxecto, coll.gameObject);
        }
        if(coll.gameObject.layer == 14)
        {
            PickupMuni();
        }
        if(coll.gameObject.layer == 15)
        {
            PickupSalto();
        }
        if(coll.gameObject.layer == 16)
        {
            BoostOtomano();
        }
    }

    public void OnCollisionEnter(Collision coll)
    {
    }

    public void InicioXogo()
    {
        inicioXogo = true;
    }

    /// <summary>
    /// Ends play: it sets finalXogo so Update stops reading controls, disables both colliders,
    /// drops the crouch camera, and passes the end type ("cuneta", "obsChan" or "obsAereo" from
    /// this class) to ControladorXogo.
    /// </summary>
    public void FinalXogo(string tipoFinal)
    {
        particulasInvincible.Stop();
        // Animación morte
        animator.SetTrigger("Fin");
        finalXogo = true;
        controladorXogo.FinalXogo(tipoFinal);
        colliderAbaixo.enabled = false;
        colliderDePe.enabled = false;
        camaraAgachado.Priority = 1;
    }

    public void Personaxe(ControladorXogo controladorXogoInput, ControladorGuardado controladorGuardadoInput, ControladorSon controladorSonInput, ControladorInterfaz controladorInterfazInput, ControladorEstrada controladorEstradaInput,
        CinemachineVirtualCamera camaraAgachadoInput, ParticleSystem particulasInvincibleInput)
    {
        // Assigns the shared controllers, crouch camera and invincibility particles from outside;
        // the other cameras and scripts keep their inspector values.
        controladorXogo = controladorXogoInput;
        controladorGuardado = controladorGuardadoInput;
        controladorSon = controladorSonInput;
        controladorInterfaz = controladorInterfazInput;
        controladorEstrada = controladorEstradaInput;
        camaraAgachado = camaraAgachadoInput;
        particulasInvincible = particulasInvincibleInput;
    }
}
