/*
 * Plays the game's music, sound effects and commentator lines, and ties music and cart-sound pitch
 * and volume to the road speed read from ControladorEstrada each frame. musicaBit holds tracks by
 * index: 3 before the start, 0 during play, 1 during invincibility, and 2 and 5 at the end.
 * BaixarVolume and SubirVolume request fades, which Update runs while tempoVolume stays positive.
 * Each dialogue records its AudioSource through ControlTempoDialogo, and Update polls it so
 * ObstaculosVisuais can hide the commentator once it stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControladorSon : MonoBehaviour
{
    [Header("Música")]
    public bool tipoMusica;
    public List<AudioSource> musicaBit;
    [Header("Efectos son")]
    public AudioSource choqueTrigo;
    public AudioSource palla;
    public AudioSource choqueGaivota;
    public AudioSource velocidadeCarrilanaSon;
    public GameObject velocidadeCarrilana;
    public AudioSource flash;
    public AudioSource filloa;
    public AudioSource lanzamentoGuitarra;
    public AudioSource invincibleEfecto;
    public AudioSource perdaPuntos;
    [Header("Son UI")]
    public AudioSource boton;
    [Header("Dialogos")]
    public List<AudioSource> dialogoAleatorio;
    public List<AudioSource> dialogoBenvida;
    public List<AudioSource> dialogoFinal;
    /// <summary>
    /// The dialogue source whose end Update waits for.
    /// </summary>
    public AudioSource dialogoSonando;
    public bool dialogoSonandoBool;
    public bool dialogoSonandoBoolControis;
    public bool comentaristaForaBenvida;
    public bool comentaristaForaBenvidaControis;
    [Header("Scripts")]
    public ControladorXogo controladorXogo;
    public ControladorEstrada controladorEstrada;
    public ControladorPersonaxeUn controladorPersonaxe;
    public ObstaculosVisuais controladorVisuais;
    [Header("Control xogo")]
    bool inicioXogo;
    bool finalXogo;
    float velocidadeAnimacion;
    /// <summary>
    /// Pitch offset derived from road speed, 0.05 at speed 1.
    /// </summary>
    public float velocidadeSon;
    public bool sonCarrilanaBool;
    public bool baixarVolume;
    public bool subirVolume;
    public float tempoVolume;
    /// <summary>
    /// Set when a commentator line starts; cleared by Update once dialogoSonando stops during play.
    /// </summary>
    public bool bloqueoComentarista;
    public bool bloqueoComentaristaFinal;
    public bool soandoLoopXogo;
    bool soandoLoopXogo2;

    void Start()
    {
        // arranca coa música de gaita e comentarista
        tipoMusica = true;
        musicaBit[3].Play();
        comentaristaForaBenvida = false;
        comentaristaForaBenvidaControis = false;
        sonCarrilanaBool = false;
    }

    void Update()
    {
        if(inicioXogo == true)
        {   
            // Actualizamos a velocidade do son e da música xunto coa velocidade da estrada
            // Esta pensada para que vaya moito máis rápido a animación que o son porque senon a estrada percorreria moi rapido
            velocidadeAnimacion = controladorEstrada.velocidadeAnimacion;
            // At road speed 1, velocidadeSon is 0.05, giving music pitch 1.05, cart pitch 2.0 and
            // cart volume 0.05. At speed 3 it is 0.15, giving pitch 1.15, cart pitch 4.0 and
            // volume 0.15.
            velocidadeSon = ((velocidadeAnimacion - 1f) /20) + 0.05f;
            musicaBit[0].pitch = 1f + velocidadeSon;
            if(sonCarrilanaBool == false)
            {
                sonCarrilanaBool = true;
                velocidadeCarrilana.SetActive(true);
            }
            velocidadeCarrilanaSon.pitch = 1f + (velocidadeSon * 20f);
            velocidadeCarrilanaSon.volume = velocidadeSon;
            // Posta música en baixo volume pra que se escoiten mellor as franquezas do comentarista
            if(tempoVolume > 0f && baixarVolume == true)
            {
                // Steps 0.02 per frame rather than per second, then snaps to 0.33 once the timer
                // runs out; both fades draw down the same tempoVolume.
                musicaBit[0].volume -= 0.02f;
                tempoVolume -= Time.deltaTime;
            }
            else if(tempoVolume <= 0 && baixarVolume == true)
            {
                baixarVolume = false;
                musicaBit[0].volume = 0.33f;
            }
            // Volver volume a normalidade
            if(tempoVolume > 0f && subirVolume == true)
            {
                // Rises 0.01 per frame, ending fixed at 0.73.
                musicaBit[0].volume += 0.01f;
                tempoVolume -= Time.deltaTime;
            }
            else if(tempoVolume <= 0 && subirVolume == true)
            {
                subirVolume = false;
                musicaBit[0].volume = 0.73f;
            }
            // Comprobar se o son está a soar pa desactivar o comentarista
            if(bloqueoComentarista == true)
            {
                dialogoSonandoBool = dialogoSonando.isPlaying;
                if(dialogoSonandoBool == false)
                {
                    controladorVisuais.ComentaristaFora();
                    bloqueoComentarista = false;
                }
            }
        }
        // Runs whatever inicioXogo is, so the controls-screen welcome can end before play starts.
        if(comentaristaForaBenvidaControis == true)
        {
            dialogoSonandoBoolControis = dialogoSonando.isPlaying;
            if(dialogoSonandoBoolControis == false)
            {
                controladorVisuais.ComentaristaForaControis();
                comentaristaForaBenvidaControis = false;
            }
        }
        if(finalXogo == true)
        {
            velocidadeCarrilana.SetActive(false);
            if(bloqueoComentaristaFinal == true)
            {
                dialogoSonandoBool = dialogoSonando.isPlaying;
                if(dialogoSonandoBool == false)
                {
                    controladorVisuais.ComentaristaFinalFora();
                    bloqueoComentaristaFinal = false;
                }
            }
        }
    }

    public void SubirVolume()
    {
        subirVolume = true;
    }

    public void BaixarVolume()
    {
        baixarVolume = true;
    }

    public void DialogoAleatorio()
    {
        BaixarVolume();
        // Random.Range with ints excludes the upper bound, so indices 0–33 are possible and
        // dialogoAleatorio needs at least 34 entries.
        int dialogoNumero = Random.Range(0,34);
        dialogoAleatorio[dialogoNumero].Play();
        ControlTempoDialogo(dialogoAleatorio[dialogoNumero]);
        bloqueoComentarista = true;
    }

    public void PickupFilloas()
    {
        filloa.Play();
    }

    public void GolpeObstaculo()
    {
        choqueTrigo.Play();
        palla.Play();
    }

    public void GolpeGaivota()
    {
        choqueGaivota.Play();
    }

    public void Flash()
    {
        // delay pa coincidir cas animacions
        StartCoroutine(FlashCo());
    }

    public IEnumerator FlashCo()
    {
        // At animation speed 1 the delay is 1.5 / 0.5 = 3 s; at speed 2 it is 1.5 s.
        float flashDelay = 1.5f / (velocidadeAnimacion * 0.5f);
        yield return new WaitForSeconds(flashDelay);
        flash.Play();
    }

    public void DialogosBenvida()
    {
        StartCoroutine(DialogosBenvidaCo());
    }

    public IEnumerator DialogosBenvidaCo()
    {   // Comentarista di unha frase e ao rato saca ós bois pa soltar a franqueza
        BaixarVolume();
        yield return new WaitForSeconds(2.5f);
        controladorVisuais.DialogoBenvidaMigui();
        int dialogoNumero = Random.Range(0,22);
        dialogoBenvida[dialogoNumero].Play();
        ControlTempoDialogo(dialogoBenvida[dialogoNumero]);
        comentaristaForaBenvida = true;
        bloqueoComentarista = true;
        yield return new WaitForSeconds(dialogoBenvida[dialogoNumero].clip.length);
        SubirVolume();
    }

    public void DialogosBenvidaControis()
    {
        StartCoroutine(DialogosBenvidaCoControis());
    }

    public IEnumerator DialogosBenvidaCoControis()
    {   // Comentarista di unha frase e ao rato saca ós bois pa soltar a franqueza
        BaixarVolume();
        int dialogoNumeroPrimeiro = Random.Range(0,22);
        dialogoBenvida[dialogoNumeroPrimeiro].Play();
        yield return new WaitForSeconds(dialogoBenvida[dialogoNumeroPrimeiro].clip.length + 0.5f);
        int dialogoNumero = Random.Range(0,22);
        dialogoBenvida[dialogoNumero].Play();
        ControlTempoDialogo(dialogoBenvida[dialogoNumero]);
        comentaristaForaBenvidaControis = true;
        yield return new WaitForSeconds(dialogoBenvida[dialogoNumero].clip.length);
        SubirVolume();
    }

    public void DialogoFinal(string tipoMorte)
    {   // Efecto que segundo con que optención reproduce un dialogo ou outro, sempre tiran pa insultar
        BaixarVolume();
         // 5, 6 or 7: a generic line shared by all end types. A ground death picks it or index 0
         // at even odds, an aerial one picks it, 2 or 3 at one in three each, and a verge death
         // picks it or 1. Any other type plays nothing but still lowers the volume and sets
         // bloqueoComentaristaFinal.
         int dialogoNumero = Random.Range(5, 8);
        if(tipoMorte == "obsChan")
        {
            int dialogoNumeroChan = Random.Range(0, 2);
            if(dialogoNumeroChan == 0)
            {
                dialogoFinal[dialogoNumero].Play();
                ControlTempoDialogo(dialogoFinal[dialogoNumero]);
            }
            if(dialogoNumeroChan == 1)
            {
                dialogoFinal[0].Play();
                ControlTempoDialogo(dialogoFinal[0]);
            }
        }
        if(tipoMorte == "obsAereo")
        {
            int dialogoNumeroAereo = Random.Range(0, 3);
            if(dialogoNumeroAereo == 0)
            {
                dialogoFinal[dialogoNumero].Play();
                ControlTempoDialogo(dialogoFinal[dialogoNumero]);
            }
            if(dialogoNumeroAereo == 1)
            {
                dialogoFinal[2].Play();
                ControlTempoDialogo(dialogoFinal[2]);
            }
            if(dialogoNumeroAereo == 2)
            {
                dialogoFinal[3].Play();
                ControlTempoDialogo(dialogoFinal[3]);
            }
        }
        if(tipoMorte == "cuneta")
        {
            int dialogoNumeroCuneta = Random.Range(0, 2);
            if(dialogoNumeroCuneta == 0)
            {
                dialogoFinal[dialogoNumero].Play();
                ControlTempoDialogo(dialogoFinal[dialogoNumero]);
            }
            if(dialogoNumeroCuneta == 1)
            {
                dialogoFinal[1].Play();
                ControlTempoDialogo(dialogoFinal[1]);
            }
        }
        bloqueoComentaristaFinal = true;
    }

    /// <summary>
    /// Makes this source the one Update polls, so a newer dialogue replaces an older one.
    /// </summary>
    public void ControlTempoDialogo(AudioSource audio)
    {
        dialogoSonando = audio;
        dialogoSonandoBool = true;
        dialogoSonandoBoolControis = true;
    }

    public void LanzamentoGuitarra()
    {
        lanzamentoGuitarra.Play();
    }

    public void InvincibleSon()
    {
        invincibleEfecto.Play();
        // Swaps to the invincibility track and resumes the main track after 20 / (1 +
        // velocidadeSon) seconds, the same length BoostOtomano gives the boost.
        musicaBit[0].Stop();
        musicaBit[1].Play();
        musicaBit[1].pitch = 1f + velocidadeSon;
        musicaBit[0].PlayDelayed(20 / (1f + velocidadeSon));
    }

    public void PerdaPuntos()
    {
        perdaPuntos.Play();
    }

    public void BotonSon()
    {
        boton.Play();
    }

    public void InicioXogo()
    {   // apaga a musica fin de movimento e empeza o xogo
        inicioXogo = true;
        musicaBit[0].Play();
        musicaBit[3].Stop();
    }

    public void FinalXogo()
    {   // para a música do xogo e pon a do final
        // Sets finalXogo so Update turns the cart sound off and waits on the end dialogue; the
        // ending music plays track 2 at once and track 5 after 10 s.
        finalXogo = true;
        musicaBit[0].Pause();
        musicaBit[1].Pause();
        musicaBit[2].Play();
        musicaBit[3].Stop();
        musicaBit[4].Stop();
        musicaBit[5].PlayDelayed(10);
        controladorVisuais.ComentaristaFora();
    }
}
