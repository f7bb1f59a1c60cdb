/*
 * Drives the roadside scenery and the commentator pop-ups from the distance and speed read each
 * frame from ControladorXogo and ControladorEstrada. Update plays a one-time welcome dialogue and,
 * once past 250, calls SpawnObstaculo on a speed-based timer. It also finishes commentator exits
 * requested through the Fora methods and shows a marker for each stored record the run has passed.
 * SpawnObstaculo picks scenery from the distance band and a single roll, and the Spawn helpers
 * only activate objects, mostly choosing a front or back variant.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstaculosVisuais : MonoBehaviour
{
    [Header("Scripts")]
    public ControladorEstrada controladorEstrada;
    public ControladorXogo controladorXogo;
    public ControladorSon controladorSon;

    [Header("Datos")]
    public float distanciaPercorrida;
    public float tempoSpawn;
    public float tempoNovoSpawn;
    public float velocidade;

    [Header("Obstáculos visuais")]
    public GameObject radar;
    public GameObject arboresDiante;
    public GameObject arboresFondo;
    public GameObject separadoresFondo;
    public GameObject separadoresDiante;
    public GameObject vallasFondo;
    public GameObject vallasDiante;
    public GameObject rushmore;
    public GameObject vallasMadeiraFondo;
    public GameObject vallasMadeiraDiante;

    [Header("Comentarista")]
    public List<GameObject> comentarista;
    public GameObject comentaristaControis;
    public GameObject comentaristaFinal;
    public Animator comentaristaFinalAnim;
    public bool comentaristaForaFinal;
    public bool comentaristaBoolFinal;
    public bool comentaristaForaControis;
    public bool comentaristaBoolControis;
    public Animator comentaristaControisAnim;
    public Animator comentaristaAnim;
    public bool comentaristaBool;

    public bool primerComentario;
    public float duracionComentario;
    public float duracionPrimeiroComentario;
    public int numeroComentarista;

    public bool comentaristaFora;

    public List<float> records;
    public int recordsConteo;
    public List<GameObject> marcasRecords;

    private void Start() 
    {
        duracionComentario = 0;
        duracionPrimeiroComentario = .25f;
        comentaristaBool = false;
        primerComentario = false;

        // Three stored records are read, scaled by 5, so a stored 400 marks distance 2000.
        // recordsConteo counts the non-zero ones, and records must hold at least three entries.
        for(int i = 0; i < 3; i++)
        {
            records[i] = PlayerPrefs.GetFloat("record" + i) * 5;

            if(records[i] != 0)
            {
                recordsConteo += 1;
            }
        }
    }

    private void Update() 
    {
        distanciaPercorrida = controladorXogo.distanciaPercorrida;
        velocidade = controladorEstrada.velocidadeAnimacion;

        // After a 0.25 s delay the welcome runs once. With controisInicio at 1 or more it runs
        // only if the run starts below 500; with 0 or less it always runs. primerComentario stops
        // it repeating either way.
        if(duracionPrimeiroComentario > 0 && !primerComentario)
        {
            duracionPrimeiroComentario -= Time.deltaTime;
        } 
        else if(duracionPrimeiroComentario <= 0 && !primerComentario)
        {
            if(distanciaPercorrida < 500 && PlayerPrefs.GetInt("controisInicio") >= 1)
            {
                DialogosBenvida(true);
            }
            if(PlayerPrefs.GetInt("controisInicio") <= 0)
            {
                DialogosBenvida(false);
            }
            
            primerComentario = true;
        }

        // This equals 7.5 divided by the speed, so speed 3 gives a roll every 2.5 s.
        tempoNovoSpawn = 5 / (velocidade / 1.5f);

        if(distanciaPercorrida > 250)
        {
            if(tempoSpawn < tempoNovoSpawn)
            {
                tempoSpawn += Time.deltaTime;
            }
            else
            {
                // Update passes capado 1, which lets the extra-roll check at the end of
                // SpawnObstaculo fire.
                SpawnObstaculo(1);
            }
        }

        // Exit requests set by the three Fora methods are handled here on the next frame. Each one
        // plays the exit animation, raises the volume again and hides the object 0.22 s later.
        if(comentaristaFora)
        {
            comentaristaAnim.SetTrigger("Fora");
            comentaristaBool = false;
            controladorSon.SubirVolume();
            // numeroComentarista is passed by value now, so a commentator shown during the 0.22 s
            // wait does not change which one gets hidden.
            StartCoroutine(ComentaristaForaCo(numeroComentarista));
            comentaristaFora = false;
        }

        if(comentaristaForaControis)
        {
            comentaristaControisAnim.SetTrigger("Fora");
            comentaristaBoolControis = false;
            controladorSon.SubirVolume();
            StartCoroutine(ComentaristaForaCoControis());
            comentaristaForaControis = false;
        }

        if(comentaristaForaFinal)
        {
            comentaristaFinalAnim.SetTrigger("Fora");
            comentaristaBoolFinal = false;
            controladorSon.SubirVolume();
            StartCoroutine(ComentaristaForaCoFinal());
            comentaristaForaFinal = false;
        }

        // Marker i appears once the distance passes records[i] and at least i+1 records exist.
        // With two records, only markers 0 and 1 can show.
        if(recordsConteo > 0)
        {
            if(distanciaPercorrida > records[2] && recordsConteo >= 3)
            {
                marcasRecords[2].SetActive(true);
            }
            if(distanciaPercorrida > records[1] && recordsConteo >= 2)
            {
                marcasRecords[1].SetActive(true);
            }
            if(distanciaPercorrida > records[0] && recordsConteo >= 1)
            {
                marcasRecords[0].SetActive(true);
            }
        }
    }

    public void ComentaristaFora()
    {
        comentaristaFora = true;
    }

    public IEnumerator ComentaristaForaCo(int i)
    {
        yield return new WaitForSeconds(.22f);
        comentarista[i].SetActive(false);
    }

    public void ComentaristaForaControis()
    {
        comentaristaForaControis = true;
    }

    public IEnumerator ComentaristaForaCoControis()
    {
        yield return new WaitForSeconds(.22f);
        comentaristaControis.SetActive(false);
    }

    public void ComentaristaFinalFora()
    {
        comentaristaForaFinal = true;
    }

    public IEnumerator ComentaristaForaCoFinal()
    {
        yield return new WaitForSeconds(.22f);
        comentaristaFinal.SetActive(false);
    }

    public void SpawnObstaculo(int capado)
    {
        // The timer is reset on every roll, including the extra one below, which restarts Update's
        // countdown.
        tempoSpawn = 0;

        int random;

        // Each band uses one roll from 0 to 99, and its ranges overlap, so one roll can spawn
        // several pieces. In the 4000–5000 band a 60 gives a separador, a wooden fence and a tree,
        // but no valla. A commentator is added only while none is showing.
        if(distanciaPercorrida < 1000)
        {
            random = Random.Range(0, 100);
            // Only this first band also waits for the controls commentator to leave.
            if(random <= 29 && !comentaristaBool && !comentaristaBoolControis)
            {
                SpawnComentarista();
            }
            if(random >= 30)
            {
                SpawnValla();
            }
            if(random >= 70)
            {
                SpawnSeparador();
            }
        }

        if(distanciaPercorrida >= 1000 && distanciaPercorrida < 2000)
        {
            random = Random.Range(0, 100);
            if(random <= 24 && !comentaristaBool)
            {
                SpawnComentarista();
            }
            if(random >= 20 && random < 60) //40
            {
                SpawnValla();
            }
            if(random >= 60 && random <= 79) //20
            {
                SpawnSeparador();
            }
            if(random >= 80) //20
            {
                SpawnVallaMadeira();
            }
        }

        if(distanciaPercorrida >= 2000 && distanciaPercorrida < 3000)
        {
            random = Random.Range(0, 100);
            if(random <= 20 && !comentaristaBool)
            {
                SpawnComentarista();
            }
            if(random >= 15 && random < 45) //30
            {
                SpawnValla();
            }
            if(random >= 45 && random <= 64) //20
            {
                SpawnSeparador();
            }
            if(random >= 65 && random <= 84) //20
            {
                SpawnVallaMadeira();
            }
            if(random >= 90)
            {
                SpawnArbore();
            }
        }

        if(distanciaPercorrida >= 3000 && distanciaPercorrida < 4000)
        {
            random = Random.Range(0, 100);
            if(random <= 20 && !comentaristaBool)
            {
                SpawnComentarista();
            }
            if(random >= 15 && random < 45) //30
            {
                SpawnValla();
            }
            if(random >= 45 && random <= 64) //20
            {
                SpawnSeparador();
            }
            if(random >= 65 && random <= 94) //30
            {
                SpawnVallaMadeira();
            }
            if(random >= 55 && random <= 75)
            {
                SpawnArbore();
            }
            if(random >= 93)
            {
                SpawnRadar();
            }
        }

        if(distanciaPercorrida >= 4000 && distanciaPercorrida < 5000)
        {
            random = Random.Range(0, 100);
            if(random <= 30 && !comentaristaBool)
            {
                SpawnComentarista();
            }
            if(random >= 10 && random < 50) //40
            {
                SpawnValla();
            }
            if(random >= 35 && random <= 64) //30
            {
                SpawnSeparador();
            }
            if(random >= 55 && random <= 99)
            {
                SpawnVallaMadeira();
            }
            if(random >= 45 && random <= 70)
            {
                SpawnArbore();
            }
            if(random >= 90)
            {
                SpawnRadar();
            }
        }

        // The band past 5000 is the only one that can add Rushmore, on rolls 33 to 43, which also
        // fall in the valla range.
        if(distanciaPercorrida >= 5000)
        {
            random = Random.Range(0, 100);
            if(random <= 42 && !comentaristaBool)
            {
                SpawnComentarista();
            }
            if(random >= 10 && random < 60) //50
            {
                SpawnValla();
            }
            if(random >= 36 && random <= 73)
            {
                SpawnSeparador();
            }
            if(random >= 55 && random <= 99) //45
            {
                SpawnVallaMadeira();
            }
            if(random >= 45 && random <= 75) //31
            {
                SpawnArbore();
            }
            if(random >= 86) //14
            {
                SpawnRadar();
            }
            if(random >= 33 && random <= 43)
            {
                SpawnRushmore();
            }
        }

        // An extra roll happens when azar times speed times capado exceeds 80, for example 25 × 4
        // = 100. The recursive call passes capado 0, so at most one extra roll follows, and at
        // speed 1.6 or below it never happens.
        float azar = Random.Range(0f, 50f);
        float capacidade = azar * velocidade * capado;
        if(capacidade > 80)
        {
            SpawnObstaculo(0);
        }
    }

    /// <summary>
    /// true plays the normal welcome, and false plays the one with controls.
    /// </summary>
    public void DialogosBenvida(bool check)
    {
        if(check)
        {
            controladorSon.DialogosBenvida();
        }

        if(!check)
        {
            controladorSon.DialogosBenvidaControis();
        }
    }

    /// <summary>
    /// This picks from the first three commentators only, while SpawnComentarista uses seven, so
    /// comentarista needs at least seven entries.
    /// </summary>
    public void DialogoBenvidaMigui()
    {
        comentaristaBool = true;

        int random = Random.Range(0, 3);
        comentarista[random].SetActive(true);

        // The index is stored so that the later exit hides this same commentator.
        numeroComentarista = random;

        comentaristaAnim.SetTrigger("Dentro");
    }

    public void SpawnComentarista()
    {
        comentaristaBool = true;

        int random = Random.Range(0, 7);
        comentarista[random].SetActive(true);

        numeroComentarista = random;

        comentaristaAnim.SetTrigger("Dentro");
        controladorSon.DialogoAleatorio();
    }

    /// <summary>
    /// Shows another commentator without the entry animation or the dialogue sound, and only when
    /// controis is false.
    /// </summary>
    public void SegundoComentarista(bool controis)
    {
        if(!controis)
        {
            comentaristaBool = true;

            int random = Random.Range(0, 7);
            comentarista[random].SetActive(true);

            numeroComentarista = random;
        }
    }
    
    /// <summary>
    /// The value accumulates across calls; Start resets it to 0.
    /// </summary>
    public void TempoRetorno(float tempo)
    {
        duracionComentario += tempo;
    }

    /// <summary>
    /// Random.Range(0, 2) gives 0 or 1, so the front and back variants are equally likely.
    /// SpawnSeparador and SpawnValla use the same split.
    /// </summary>
    public void SpawnArbore()
    {
        int random = Random.Range(0, 2);

        if(random == 0) 
        {
            arboresDiante.SetActive(true);
        }
        if(random == 1) 
        {
            arboresFondo.SetActive(true);
        }
    }

    public void SpawnSeparador()
    {
        int random = Random.Range(0, 2);

        if(random == 0) 
        {
            separadoresDiante.SetActive(true);
        }
        if(random == 1) 
        {
            separadoresFondo.SetActive(true);
        }
    }

    public void SpawnValla()
    {
        int random = Random.Range(0, 2);

        if(random == 0) 
        {
            vallasDiante.SetActive(true);
        }
        if(random == 1) 
        {
            vallasFondo.SetActive(true);
        }
    }

    /// <summary>
    /// This is a 70/30 split: rolls 0 to 69 give the front fence, and rolls 70 to 99 the back one.
    /// </summary>
    public void SpawnVallaMadeira()
    {
        int random = Random.Range(0, 100);

        if(random <= 69) 
        {
            vallasMadeiraDiante.SetActive(true);
        }
        if(random >= 70)
        {
            vallasMadeiraFondo.SetActive(true);
        }
    }

    public void SpawnRushmore()
    {
        rushmore.SetActive(true);
    }

    /// <summary>
    /// The radar also triggers the flash sound through ControladorXogo.
    /// </summary>
    public void SpawnRadar()
    {
        radar.SetActive(true);
        controladorXogo.SonFlash();
    }
}
