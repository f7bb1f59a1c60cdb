/*
 * Runs the menu cart's gameplay layer. Each fixed step it copies speed limits from the physics
 * component. Trigger contacts turn pickups into effects: a saved guitar flag, a one-use jump and a
 * two-step invincibility. Music switches between the menu, invincibility and original-theme
 * tracks. Update runs timers for the jump (1 s), invincibility (20 s) and the second-cart zone,
 * and feeds a speed ratio to two animators and to the engine sound volume.
 */
using UnityEngine;

public class CaralladasCarrilanaMenu : MonoBehaviour
{
    public Animator anim;
    public Animator animObx;
    [Header("Sprites")]
    public GameObject ventolinObx;
    public GameObject guitarraObx;
    public GameObject otomanoObx;
    public bool ventolin;
    /// <summary>
    /// Seconds left of the jump pose; Salto sets it to 1 and Update counts it down.
    /// </summary>
    float saltoFloat = 0;
    [Header("Invincible")]
    public Animator otomanoAnim;
    public bool otomano;
    public float tOtomano;
    public bool invincible;
    public bool temaOrixinalBool;
    public bool foraTema;
    [Header("Sons")]
    //Sons
    public AudioSource pickupSon;
    public AudioSource destruirSon;
    public AudioSource choqueSon;
    public AudioSource saltoSon;
    public AudioSource carrilanaSon;    
    public AudioSource musicaInivincible;
    public AudioSource musicaMenu;
    public AudioSource temaOrixinal;
    [Header("Físicas")]
    public CarrilanaMenu controladorFisicas;
    public float velocidade;
    public float comparacionVelocidade;
    public float velocidadeMaxima;
    //Zona da segunda carrilana
    public GameObject segundaCarrilanaObx;
    public bool zonaDous;
    public float zonaDousFora;
    public bool xogando;

    public void FixedUpdate()
    {
        // Copied here so Update and the collision handlers work with the physics component's
        // latest limits and forward speed.
        velocidadeMaxima = controladorFisicas.velocidadeMaxima;
        comparacionVelocidade = controladorFisicas.comparacionVelocidade;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && ventolin)
        {
            Salto();
        }
        // Once the jump timer is spent and no ventolin charge is held, the ventolin sprite and
        // jump bool are cleared again every frame.
        if(saltoFloat > 0)
        {
            saltoFloat -= Time.deltaTime;
        }
        else if(saltoFloat <= 0 && !ventolin)
        {
            ventolinObx.SetActive(false);
            animObx.SetBool("SaltoBool", false);
        }
        // tOtomano counts up to 20 s of invincibility. On the first frame at or past 20 the power
        // ends, and menu music resumes unless the original theme is playing; invincible is then
        // false, so this branch does not repeat.
        if (invincible && tOtomano >= 0 && tOtomano < 20)
        {
            tOtomano += Time.deltaTime;
        }
        else if (invincible && tOtomano >= 20)
        {
            otomanoObx.SetActive(false);
            if (!temaOrixinal.isPlaying)
            {
                musicaMenu.Play();
            }
            invincible = false;
            tOtomano += Time.deltaTime;
        }
        else if (!invincible)
        {
            // Runs every frame while not invincible, so the invincibility track cannot keep
            // playing once the power has ended.
            musicaInivincible.Stop();
        }
        // velocidade is forward speed as a fraction of the maximum, floored at 0: 6 of 12 gives
        // 0.5, reversing gives 0. The animators below get the raw ratio, which goes negative in
        // reverse.
        if (comparacionVelocidade > 0)
        {
            velocidade = comparacionVelocidade / velocidadeMaxima;
        }
        else if (comparacionVelocidade <= 0)
        {
            velocidade = 0;
        }

        //Animacion
        anim.SetFloat("Velocidade", (comparacionVelocidade / velocidadeMaxima));
        animObx.SetFloat("Velocidade", (comparacionVelocidade / velocidadeMaxima));

        //Tema orixinal 
        if (temaOrixinalBool)
        {
            // When the original theme has finished, menu music resumes and the flag is cleared, so
            // this happens once per CambioMusicaOrixinal call.
            foraTema = temaOrixinal.isPlaying;
            if (!foraTema)
            {
                ReanudarMusica();
                temaOrixinalBool = false;
            }
        }

        if(velocidade > 0)
        {
            // Engine volume is a fifth of the ratio, so 0.5 gives 0.1. At zero speed the last
            // volume is kept rather than muted.
            carrilanaSon.volume = velocidade / 5;
        }

        // The zone timer only runs down after OnTriggerStay stops refreshing it. Whenever it is at
        // or below 0, ForaZonaDous runs, including every frame while outside the zone.
        if (zonaDous && zonaDousFora > 0)
        {
            zonaDousFora -= Time.deltaTime;
        }
        else if (zonaDousFora <= 0)
        {
            zonaDousFora = 0;
            ForaZonaDous();
        }

    }

    public void CambioMusicaOrixinal()
    {
        // Stops both other tracks; temaOrixinalBool makes Update watch for the theme's end.
        temaOrixinal.Play();
        musicaMenu.Stop();
        musicaInivincible.Stop();
        temaOrixinalBool = true;
    }

    public void ReanudarMusica()
    {
        // Pauses the theme if it is still playing, then restarts menu music and stores 0 under the
        // tipoMusica preference.
        if (temaOrixinal.isPlaying)
        {
            temaOrixinal.Pause();
            temaOrixinalBool = false;
        }
        musicaMenu.Play();
        PlayerPrefs.SetInt("tipoMusica", 0);
    }

    public void Salto()
    {
        // Starts a one-second jump and uses up the ventolin charge.
        saltoFloat = 1;
        animObx.SetTrigger("Salto");
        animObx.SetBool("SaltoBool", true);
        ventolin = false;
        saltoSon.Play();
    }

    public void Guitarra(GameObject obxecto)
    {
        // Stores the guitar as collected in PlayerPrefs, shows it on the cart and removes the
        // pickup.
        PlayerPrefs.SetInt("guitarra", 1);
        guitarraObx.SetActive(true);
        Destroy(obxecto);
        pickupSon.Play();
    }

    public void Ventolin(GameObject obxecto)
    {
        ventolin = true;
        ventolinObx.SetActive(true);
        Destroy(obxecto);
        pickupSon.Play();
    }

    public void Otomano(GameObject obxecto)
    {
        // The otomano pickup takes two touches. The first arms it, but only when going faster than
        // half the maximum speed. Every later touch while armed starts or restarts 20 s of
        // invincibility. A slow, unarmed touch does nothing, and the pickup object is never
        // destroyed here.
        if (!otomano && comparacionVelocidade > (velocidadeMaxima / 2))
        {
            otomanoAnim.SetTrigger("Caida");
            otomano = true;
            pickupSon.Play();
        }
        else if(otomano)
        {
            invincible = true;
            tOtomano = 0;
            otomanoObx.SetActive(true);
            musicaMenu.Stop();
            musicaInivincible.Play();
            otomanoAnim.SetTrigger("Fora");
            pickupSon.Play();
        }
    }

    public void ZonaDous()
    {
        zonaDous = true;
        // One second; OnTriggerStay calls this every physics step while inside the zone.
        zonaDousFora = 1;
        segundaCarrilanaObx.SetActive(true);
    }

    public void ForaZonaDous()
    {
        // Assumes the second cart object carries a SegundaCarrilana component.
        segundaCarrilanaObx.GetComponent<SegundaCarrilana>().ForaPreDous();
        zonaDous = false;
        zonaDousFora = 0f;
    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.layer == 14)
        {
            Guitarra(coll.gameObject);
        }
        // A ventolin is only taken when none is held, so at most one charge exists at a time.
        if (coll.gameObject.layer == 15 && !ventolin)
        {
            Ventolin(coll.gameObject);
        }
        if(coll.gameObject.layer == 16)
        {
            Otomano(coll.gameObject);
        }
    }

    private void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.layer == 9)
        {
            ZonaDous();
        }
    }

    private void OnCollisionEnter(Collision coll)
    {
        //Chan
        if (coll.gameObject.layer == 11)
        {
            // While invincible, ground obstacles with an Animator play Fora and are destroyed
            // after 0.3 s; those without one are destroyed at once.
            if (invincible)
            {
                if(coll.gameObject.GetComponent<Animator>() != null)
                {
                    coll.gameObject.GetComponent<Animator>().SetTrigger("Fora");
                    Destroy(coll.gameObject, 0.3f);
                    destruirSon.Play();
                }
                else
                {
                    Destroy(coll.gameObject);
                    destruirSon.Play();
                }
            }
            // While not invincible, the obstacle only plays its Fora animation and stays in place.
            if(coll.gameObject.GetComponent<Animator>() != null && !invincible)
            {
                coll.gameObject.GetComponent<Animator>().SetTrigger("Fora");
            }
        }
        //Aereo
        if (coll.gameObject.layer == 12)
        {
            if (invincible)
            {
                destruirSon.Play();
                if (coll.gameObject.GetComponent<Animator>() != null)
                {
                    coll.gameObject.GetComponent<Animator>().SetTrigger("Fora");
                    Destroy(coll.gameObject, 0.3f);
                }
                if(coll.gameObject.GetComponent<Animator>() == null)
                {
                    Destroy(coll.gameObject);
                }
            }        
        }

        // Any collision above 0.3 of maximum speed plays the crash sound, even one that destroyed
        // the obstacle.
        if (velocidade > 0.3f)
        {
            choqueSon.Play();
        }

        if(coll.gameObject.layer == 9 && invincible)
        {
            coll.gameObject.GetComponent<SegundaCarrilana>().ForaDous();
        }
    }
}
