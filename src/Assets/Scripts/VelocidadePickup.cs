using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared by pickups, boosts, obstacles and logs. tipoObxecto selects which trigger rules apply.
/// </summary>
public class VelocidadePickup : MonoBehaviour
{
    //Referencia as variables da escrita para controlar a animacion
    [Header("Animación")]
    public ControladorEstrada controladorEstrada;
    public float velocidadeAnimacion;
    public Animation animacion;
    public string nomeAnimacion;
    //Referencia ás variables do script que controlan o spawn de obxectos
    [Header("Datos pickup")]
    public Vector3 posInicio;
    public int capaFinal;
    public bool comezoAnim;
    public bool tocado;
    public string tipoObxecto;
    [Header("Filloas")]
    public DesactivadorPickups desactivadorPickups;
    public List<GameObject> outrosNaLista;
    public bool chivato;
    public bool ultimoPickup;
    [Header("Tronco")]
    public GameObject eliminadorTronco;
    [Header("Scripts")]
    public ControladorSon controladorSon;
    public ControladorPersonaxeUn controladorPersonaxe;

    private void Start()
    {
        animacion.Play(nomeAnimacion);
    }
    
    public void Animacion()
    {
        animacion.Play(nomeAnimacion);
    }

    private void Update()
    {
        //A animacion está feita para que a velocidade sexa superior ao tempo total máximo posible (tanto a base coma os aceleres)
        //Desta xeito para variar a velocidade bastaría con reducir o tempo no que tarda en reproducirse 
        if (comezoAnim)
        {
            // ReinicioPos sets comezoAnim, so the animation restarts from the beginning when the
            // object runs again.
            animacion.Play(nomeAnimacion);
            comezoAnim = false;
        }
        velocidadeAnimacion = controladorEstrada.velocidadeAnimacion;
        // Playback speed follows road speed every frame, so all moving objects stay in step with
        // the road.
        animacion[nomeAnimacion].speed = velocidadeAnimacion;
    }

    private void OnTriggerEnter(Collider coll)
    {
        //Pickup

        //Comproba que a capa coincida para poder desactivar o obxeto e non mostralo por xa estar cogido
        if(tipoObxecto == "pickup")
        {
            // A pickup resets on its final layer or on layers 8 and 10. A layer 10 collider that
            // is a log does not reset it, and it must carry a VelocidadePickup.
            if(coll.gameObject.layer == capaFinal || coll.gameObject.layer == 8 || coll.gameObject.layer == 10)
            {
                // If both other pickups in the group are already gone, this is the last one, so
                // ReinicioPos also resets the group. outrosNaLista needs two entries.
                if(!outrosNaLista[0].activeSelf && !outrosNaLista[1].activeSelf)
                {
                    ultimoPickup = true;
                }
                if(coll.gameObject.layer == 10 && coll.gameObject.GetComponent<VelocidadePickup>().tipoObxecto != "tronco")
                {
                    ReinicioPos(coll.gameObject.layer);
                }
                else if(coll.gameObject.layer != 10) { ReinicioPos(coll.gameObject.layer); }
            }
        }

        //Boosts

        //Comproba que a capa coincida para poder desactivar o obxeto e non mostralo por xa estar cogido
        if(tipoObxecto == "boost")
        {
            if(coll.gameObject.layer == capaFinal || coll.gameObject.layer == 8)
            {
                ReinicioPos(coll.gameObject.layer);
            }
            // Boosts on layers 14 or 15 are also reset by layer 10.
            if((this.gameObject.layer == 14 || this.gameObject.layer == 15) && coll.gameObject.layer == 10)
            {
                ReinicioPos(coll.gameObject.layer);
            }
        }

        //Obstáculos

        //Comproba que a capa coincida para poder desactivar o obxeto e non mostralo por xa estar fora da zona de xogo
        //Pódese facer ao saír tamén pero da pequenos fallos pois hai momentos nos que non se detecta ningún obstáculo e volve a aparecer
        //Tamén comproba se chocan cos personaxes para que reaparezan e se reproduzan sons e fagan efectos, funciona tanto coa mao como co culo
        if(tipoObxecto == "obstaculoChan" || tipoObxecto == "obstaculoAereo")
        {
            if(coll.gameObject.layer == capaFinal || coll.gameObject.layer == 14 || coll.gameObject.layer == 15 || coll.gameObject.layer == 16 || coll.gameObject.layer == 20)
            {
                ReinicioPos(coll.gameObject.layer);
            }
            // Layers 16 and 20 are hits by the player: they play sounds and effects and award 5
            // points.
            if(coll.gameObject.layer == 16 || coll.gameObject.layer == 20)
            {
                ReinicioPos(coll.gameObject.layer);
                controladorSon.GolpeObstaculo();
                if(tipoObxecto == "obstaculoAereo")
                {
                    controladorSon.GolpeGaivota();
                    GameObject.Find("ImpactoGaivotaGuitarra").SetActive(true);
                    GameObject.Find("ImpactoGaivotaGuitarra").GetComponent<Animator>().SetTrigger("Efecto");
                }
                if(tipoObxecto == "obstaculoChan")
                {
                    controladorSon.palla.Play();
                    GameObject.Find("ImpactoTrigoGuitarra").SetActive(true);
                    GameObject.Find("ImpactoTrigoGuitarra").GetComponent<Animator>().SetTrigger("Efecto");
                }
                controladorPersonaxe.PickupPuntos(5);
            }
        } 

        //Toros

        //Comproba que a capa coincida para poder desactivar o obxeto e non mostralo por xa estar fora da zona
        if(tipoObxecto == "tronco")
        {
            if(coll.gameObject.layer == capaFinal)
            {
                ReinicioPos(coll.gameObject.layer);
            }
        }
    }

    private void OnTriggerStay(Collider coll)
    {
        //Obstáculos

        //Para que non reaparezan antes de que pasen as plantas
        if(tipoObxecto == "obstaculoChan")
        {
            // Ground obstacles keep resetting while they overlap, not only when they first enter.
            if(coll.gameObject.layer == capaFinal || coll.gameObject.layer == 14 || coll.gameObject.layer == 15 || coll.gameObject.layer == 16 || coll.gameObject.layer == 20)
            {
                ReinicioPos(coll.gameObject.layer);
            }
        }
    }

    public void ReinicioPos(int capa)
    {
        //Resetea o trigo
        if(tipoObxecto == "obstaculoChan" && this.gameObject.GetComponentInChildren<ChivatoTrigo>() != null)
        {
            this.gameObject.GetComponentInChildren<ChivatoTrigo>().Reaparicion();
        }
        //Volve poñer os obxetos na súa posición inicial
        //Desta xeito reanúdanse a súa posición e velocidade e velven aparecer como novos obxetos
        transform.position = posInicio;
        // Object is returned to posInicio and disabled, so it can be reused as a new spawn.
        gameObject.SetActive(false);
        comezoAnim = true;

        // Evaluates as (chivato and layer 19) or the last pickup, since && binds tighter than ||.
        if(chivato && capa == 19 || ultimoPickup)     //Reinicio os pickups "filloas", pois estas córrense en grupo de non máis de 10
        {
            desactivadorPickups.Reinicio();
        }
        // Cleared so the next use of this object does not reset the group again.
        ultimoPickup = false;
        if(tipoObxecto == "tronco")   //Reaparecen os toros pois as veces quedan detrás das cancelas e non detecta cando saen e vólvense a instanciar
        {
            eliminadorTronco.SetActive(true);
            eliminadorTronco.GetComponent<EliminadorTronco>().ActivadorCorrutina(true);
        }
    }
}
