/*
 * Runs the endless road. While a game is on, it plays six parallax animations at a speed that
 * grows with the distance read from ControladorXogo; once the game ends it slows them to a stop.
 * Public spawn methods pick a random lane 0–2 and activate pooled objects from the lists by index
 * rather than creating them. The mix of obstacles and pickups shifts as distance grows. Most
 * spawns also roll ObstaculoExtra, which may start a coroutine that adds a ground obstacle one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControladorEstrada : MonoBehaviour
{
    public ControladorPersonaxeUn controladorPersonaxe;
    [Header("Animacións")]
    public List<Animation> animacionsEstrada;
    [Header("Listas obxectos")]
    public List<GameObject> obstaculosChan;
    public List<GameObject> obstaculosAereo;
    public GameObject tronco;
    public List<GameObject> pickupsPuntos;
    public List<GameObject> pickupsMuni;
    public List<GameObject> pickupsSalto;
    public List<GameObject> pickupsOtomano;
    public List<GameObject> boostsEscudo;
    public List<GameObject> boostsPinchos;
    public List<GameObject> boostsRalentizador;
    [Header("Datos")]
    public float velocidadeAnimacion;
    /// <summary>
    /// Metres per 0.4 of extra animation speed; Start sets it to 2000.
    /// </summary>
    float relacionMetrosVelocidade;
    public float distanciaPercorrida;
    public float distanciaAereos;
    public float distanciaVista;
    [Header("Control xogo")]
    public ControladorXogo controladorXogo;
    public bool inicioXogo;
    public bool finalXogo;
    float reduccionVelocidade;
    float delayFilloas;

    void Start()
    {
        relacionMetrosVelocidade = 2000;
        distanciaAereos = 1000;
        distanciaVista = 3000;
        reduccionVelocidade = 3;
        inicioXogo = false;
        finalXogo = false;
    }
    void Update()
    {
        if(inicioXogo && !finalXogo)
        {
            animacionsEstrada[0].Play("estradaParallax");
            animacionsEstrada[1].Play("arboresParallax");
            animacionsEstrada[2].Play("fondoArboresParallax");
            animacionsEstrada[3].Play("nubesDianteParallax");
            animacionsEstrada[4].Play("montanaParallax");
            animacionsEstrada[5].Play("nubesTrasParallax");
            distanciaPercorrida = controladorXogo.distanciaPercorrida;
            //Aumento da velocidade do fondo
            //Velocidade máxima alcanzada en 7500m aprox
            if (velocidadeAnimacion < 2.5f)
            {
                // Speed rises linearly as 1 + d/2000·0.4, so 5000 m gives 2.0 and 7500 m gives
                // 2.5. Once past 2.5, the else branch pins it at 2.5 from the next frame on.
                velocidadeAnimacion = 1 + (distanciaPercorrida / relacionMetrosVelocidade) * 0.4f;
            }
            else
            {
                velocidadeAnimacion = 2.5f;
            }
            //Asignación da velocidade da animación
            animacionsEstrada[0]["estradaParallax"].speed = velocidadeAnimacion;
            animacionsEstrada[1]["arboresParallax"].speed = velocidadeAnimacion;
            animacionsEstrada[2]["fondoArboresParallax"].speed = velocidadeAnimacion;
            animacionsEstrada[3]["nubesDianteParallax"].speed = velocidadeAnimacion;
            animacionsEstrada[4]["montanaParallax"].speed = velocidadeAnimacion;
            animacionsEstrada[5]["nubesTrasParallax"].speed = velocidadeAnimacion;
        }
        // After the end, FinPartida lowers the speed by 3 per second each frame. When it reaches 0
        // or below, it is zeroed and all six clips stop; from 2.5 this takes about 0.83 s.
        if(finalXogo && velocidadeAnimacion > 0)
        {
            FinPartida();
        }
        else if (finalXogo)
        {
            velocidadeAnimacion = 0;
            animacionsEstrada[0].Stop("estradaParallax");
            animacionsEstrada[1].Stop("arboresParallax");
            animacionsEstrada[2].Stop("fondoArboresParallax");
            animacionsEstrada[3].Stop("nubesDianteParallax");
            animacionsEstrada[4].Stop("montanaParallax");
            animacionsEstrada[5].Stop("nubesTrasParallax");
        }      
    }

    public void SpawnObxecto()
    {
        // The integer Range excludes its upper bound, so the roll is 0 (ground) or 1 (aerial).
        // Aerial results become ground until distance reaches distanciaAereos, which is 1000 m.
        int tipoRandom = Random.Range(0, 2);
        if(distanciaPercorrida < distanciaAereos && tipoRandom == 1)
        {
            tipoRandom = 0;
        }
        CarrilSpawn(tipoRandom);
    }


    //Primeiro pickup en spawnear, para que comence o juego cunhas eas seguras
    public void SpawnNovoPickUp()
    {
        CarrilSpawn(2);
    }

    public void SpawnNovasFilloas()
    {
        CarrilSpawn(3);
    }

    private void CarrilSpawn(int tipo)
    {
        // Types are 0 ground, 1 aerial, 2 pickup and 3 filloas; any other type spawns nothing.
        int carrilRandomColocacion = Random.Range(0, 3);
        //Chan
        if(tipo == 0)
        {
            SpawnObstaculoChan(carrilRandomColocacion);
        }
        //Aereo
        if(tipo == 1)
        {
            SpawnObstaculoAereo(carrilRandomColocacion);
        }
        //PickUp's
        if(tipo == 2)
        {
            SpawnPickUp(carrilRandomColocacion);
        }
        //Filloas
        if(tipo == 3)
        {
            SpawnFilloas(carrilRandomColocacion);
        }

    }

    private void SpawnObstaculoChan(int i)
    {
        //Obstaculo
        int numeroRandomObstaculo = Random.Range(0, 10);
        // Below 2000 m a ground obstacle always appears in lane i. Above it, rolls 0–8 do the
        // same, and a roll of 9 places a log instead. If the character then holds no ventolins, a
        // ventolin appears in a random lane and the log follows 0.25 s later. At exactly 2000 m
        // nothing spawns.
        if(distanciaPercorrida < 2000)
        {
            obstaculosChan[i].SetActive(true);
            ObstaculoExtra(0.00025f);
        }
        else if(distanciaPercorrida > 2000)
        {
            if (numeroRandomObstaculo <= 8)
            {
                obstaculosChan[i].SetActive(true);
                ObstaculoExtra(0.00025f);
            }
            if (numeroRandomObstaculo >= 9)
            {
                int sumaSaltos = controladorPersonaxe.ventolins;
                if(sumaSaltos <= 0)
                {
                    int carrilSalto = Random.Range(0, 3);
                    pickupsSalto[carrilSalto].SetActive(true);
                    StartCoroutine(EsperaTronco());
                }
                else if(sumaSaltos > 0)
                {
                    tronco.SetActive(true);
                }                
            }
        }
    }

    private void SpawnObstaculoAereo(int i)
    {
        // Two aerial slots are activated and lane 2 − i is left free: i = 0 frees 2, i = 1 frees
        // 1, i = 2 frees 0.
        if (i == 0)
        {
            obstaculosAereo[i].SetActive(true);
            obstaculosAereo[i+1].SetActive(true);
        }
        if (i == 1)
        {
            obstaculosAereo[i-1].SetActive(true);
            obstaculosAereo[i+1].SetActive(true);
        }
        if (i == 2)
        {
            obstaculosAereo[i].SetActive(true);
            obstaculosAereo[i-1].SetActive(true);
        }
    }

    private void SpawnPickUp(int i)
    {
        //Num aleatorio
        int numeroRandomPickups = Random.Range(0, 100);
        if(distanciaPercorrida < 1000)
        {
            ObstaculoExtra(0.0025f);
        }
        else if(distanciaPercorrida >=1000 && distanciaPercorrida < 2000)
        {
            if (numeroRandomPickups < 30)
            {
                ObstaculoExtra(0.005f);
            }
            else if (numeroRandomPickups >= 30)
            {
                pickupsMuni[i].SetActive(true);
            }
        }
        else if (distanciaPercorrida >= 2000 && distanciaPercorrida < 3000)
        {
            if (numeroRandomPickups < 25)
            {
                ObstaculoExtra(0.005f);
            }
            else if (numeroRandomPickups >= 25 && numeroRandomPickups <= 65)
            {
                pickupsMuni[i].SetActive(true);
            }
            else if (numeroRandomPickups >= 65 && numeroRandomPickups <= 92)
            {
                pickupsSalto[i].SetActive(true);
            }
            else if(numeroRandomPickups >= 93)
            {
                pickupsOtomano[i].SetActive(true);
            }
        }
        else if (distanciaPercorrida > 3000)
        {
            if (numeroRandomPickups < 20)
            {
                ObstaculoExtra(0.005f);
            }
            else if (numeroRandomPickups >= 20 && numeroRandomPickups <= 62)
            {
                pickupsMuni[i].SetActive(true);
            }
            else if (numeroRandomPickups >= 63 && numeroRandomPickups <= 86)
            {
                pickupsSalto[i].SetActive(true);
            }
            else if (numeroRandomPickups >= 87)
            {
                pickupsOtomano[i].SetActive(true);
            }
        }
        ObstaculoExtra(0.001f);
    }

    public void SpawnFilloas(int i)
    {
        //Num aleatorio
        int numeroRandomFilloas = Random.Range(0, 5);
        if(numeroRandomFilloas == 3)
        {
            i = 3;
        }
        else if(numeroRandomFilloas == 4)
        {
            i = 4;
        }
        pickupsPuntos[i].SetActive(true);
        ObstaculoExtra(0.005f);
    }

    public void SpawnVentolin()
    {
        int carrilAleatorio = Random.Range(0, 3);
        pickupsSalto[carrilAleatorio].SetActive(true);
    }

    //Probabilidade de spawnear obstaculo extra segundo a distancia percorrida
    private void ObstaculoExtra(float probabilidadeExtra)
    {
        // The score is a uniform 0–100 roll plus distance times the factor. It must beat a
        // threshold that falls with distance: 80, 60, 40, 20, then 5. At 3000 m with factor 0.005
        // the bonus is 15, so any roll over 45 beats 60. At exactly 2000, 4000 or 6000 m no band
        // matches.
        float obstaculoExtra = Random.Range(0f, 100f) + distanciaPercorrida * probabilidadeExtra;
        if(distanciaPercorrida < 2000)
        {
            //Do minuto 0 - 1 
            if (obstaculoExtra > 80)
            {
                StartCoroutine(ObstaculoTras());
            }
        }
        if(distanciaPercorrida > 2000 && distanciaPercorrida < 4000)
        {
            //Do minuto 1 - 4
            if (obstaculoExtra > 60)
            {
                StartCoroutine(ObstaculoTras());
            }
        }
        if (distanciaPercorrida > 4000 && distanciaPercorrida < 6000)
        {
            //Do minuto 4 - 10
            if (obstaculoExtra > 40)
            {
                StartCoroutine(ObstaculoTras());
            }
        }
        if (distanciaPercorrida > 6000 && distanciaPercorrida < 8000)
        {
            //Do minuto 10 - 16
            if (obstaculoExtra > 20)
            {
                StartCoroutine(ObstaculoTras());
            }
        }
        if (distanciaPercorrida >= 8000)
        {
            //Do minuto 16 ata o final da partida
            if (obstaculoExtra > 5)
            {
                StartCoroutine(ObstaculoTras());
            }
        }
    }

    private void SpawnBoost(int i)
    {
        // Roll 0–9: 0–5 shield, 6–8 spikes, 9 slow-down, all in lane i.
        int probabilidadeBoost = Random.Range(0, 10);
        if(probabilidadeBoost < 6)
        {
            boostsEscudo[i].SetActive(true);
        }
        else if (probabilidadeBoost >= 6 && probabilidadeBoost < 9)
        {
            boostsPinchos[i].SetActive(true);
        }
        else if (probabilidadeBoost == 9)
        {
            boostsRalentizador[i].SetActive(true);
        }
    } 
    //Coroutines
    public IEnumerator ObstaculoTras()
    {
        yield return new WaitForSeconds(1);
        int numeroRandomCarril = Random.Range(0, 3);
        // SpawnObstaculoChan rolls ObstaculoExtra again, so extra obstacles can chain one second
        // apart.
        SpawnObstaculoChan(numeroRandomCarril);
    }

    //Tronco, para que non spawnee duas veces na mesma liña, o 0.25 é o tempo que tarda en activarse o chivato
    public IEnumerator EsperaTronco()
    {
        yield return new WaitForSeconds(0.25f);
        tronco.SetActive(true);
    }

    //Acabar a partida
    public void FinPartida()
    {
        // The last step can leave a slightly negative speed on the clips for one frame before
        // Update zeroes it and stops them.
        velocidadeAnimacion -= Time.deltaTime * reduccionVelocidade;
        animacionsEstrada[0]["estradaParallax"].speed = velocidadeAnimacion;
        animacionsEstrada[1]["arboresParallax"].speed = velocidadeAnimacion;
        animacionsEstrada[2]["fondoArboresParallax"].speed = velocidadeAnimacion;
        animacionsEstrada[3]["nubesDianteParallax"].speed = velocidadeAnimacion;
        animacionsEstrada[4]["montanaParallax"].speed = velocidadeAnimacion;
        animacionsEstrada[5]["nubesTrasParallax"].speed = velocidadeAnimacion;
    }

    public void InicioXogo()
    {
        // Only sets a flag; Update starts the parallax on its next frame.
        inicioXogo = true;
    }

    public void FinalXogo()
    {
        finalXogo = true;
    }

    public void Personaxe(ControladorPersonaxeUn controladorPersonaxeInput)
    {
        controladorPersonaxe = controladorPersonaxeInput;
        // The true argument includes inactive children, so disabled pooled pickups and triggers
        // also receive the controller.
        foreach (VelocidadePickup v in GetComponentsInChildren<VelocidadePickup>(true)) { v.controladorPersonaxe = controladorPersonaxe; }
        foreach (ChivatoTrigo c in GetComponentsInChildren<ChivatoTrigo>(true)) { c.controladorPersonaxe = controladorPersonaxe; }
    }
}
