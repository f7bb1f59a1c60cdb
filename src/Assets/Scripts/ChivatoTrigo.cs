/*
 * Three of these components, numbered 0 to 2 by numeroTrigo, record which of them have been
 * touched. A contact sets this one's own flag and the flag matching the other component's number.
 * While the margin timer marxe is still running and all three flags are set, it reads the
 * character's guitar and otomano state. If neither is active, it hides one trigoBorrar entry
 * chosen by the character's lane and restarts that entry's margin through Reaparicion. Once marxe
 * reaches zero, bloquear stays true and nothing is removed until Reaparicion runs again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChivatoTrigo : MonoBehaviour
{
    public ControladorEstrada controladorEstrada;
    public ControladorPersonaxeUn controladorPersonaxe;
    public bool guitarra;
    public bool otomano;
    public float marxe;
    public bool trigoI;
    public bool trigoII;
    public bool trigoIII;
    public bool bloquear;
    public List<GameObject> trigoBorrar;
    public List<GameObject> trigoBorrarChivato;
    public int numeroTrigo;

    private void Start()
    {
        //Inicio de xogo
        marxe = 0.5f;
    }

    public void Reaparicion()
    {
        bloquear = false;
        float velocidadeAnimacion = controladorEstrada.velocidadeAnimacion;
        if (velocidadeAnimacion < 2.5f)
        {
            // The margin shrinks as the road speeds up: at speed 1 it is 2/3 s. At 2.5 the divisor
            // doubles, giving 2/15 s, about 0.13 s.
            marxe = 2f / (controladorEstrada.velocidadeAnimacion * 3);
        }
        else if(velocidadeAnimacion >= 2.5f)
        {
            marxe = 2f / (controladorEstrada.velocidadeAnimacion * 6);
        }

        if(numeroTrigo == 0)
        {
            trigoI = false;
        }
        if(numeroTrigo == 1)
        {
            trigoII = false;
        }
        if(numeroTrigo == 2)
        {
            trigoIII = false;
        }
    }

    private void Update()
    {
        if(marxe > 0)
        {
            marxe -= Time.deltaTime;
            bloquear = false;
        }
        else
        {
            bloquear = true;
        }
        if(trigoI && trigoII && trigoIII && !bloquear)
        {
            Check();
            if (!guitarra && !otomano)
            {
                Fora();
            }
        }
    }

    public void Check()
    {
        guitarra = controladorPersonaxe.guitarra;
        otomano = controladorPersonaxe.otomano;
    }

    /// <summary>
    /// Lane 1 removes entry 1, lane 2 removes entry 2, lane 3 removes entry 0; other lanes remove
    /// nothing. bloquear is set in every case, though Update clears it on the next frame while
    /// marxe is still positive.
    /// </summary>
    public void Fora()
    {
        int carrilActual = controladorPersonaxe.carril;

        if (!bloquear)
        {
            if (carrilActual == 1)
            {
                trigoBorrarChivato[1].GetComponent<ChivatoTrigo>().Reaparicion();
                trigoBorrar[1].SetActive(false);
                trigoII = false;
            }
            if (carrilActual == 2)
            {
                trigoBorrarChivato[2].GetComponent<ChivatoTrigo>().Reaparicion();
                trigoBorrar[2].SetActive(false);
                trigoIII = false;
            }
            if (carrilActual == 3)
            {
                trigoBorrarChivato[0].GetComponent<ChivatoTrigo>().Reaparicion();
                trigoBorrar[0].SetActive(false);
                trigoI = false;
            }
        }        
        bloquear = true;
    }

    public void OnTriggerEnter(Collider coll)
    {
        if (numeroTrigo == 0)
        {
            trigoI = true;
        }
        if(numeroTrigo == 1)
        {
            trigoII = true;
        }
        if(numeroTrigo == 2)
        {
            trigoIII = true;
        }

        //Intento de sincronizado
        if(coll.gameObject.GetComponent<ChivatoTrigo>().numeroTrigo == 0)
        {
            trigoI = true;
        }
        if(coll.gameObject.GetComponent<ChivatoTrigo>().numeroTrigo == 1)
        {
            trigoII = true;
        }
        if(coll.gameObject.GetComponent<ChivatoTrigo>().numeroTrigo == 2)
        {
            trigoIII = true;
        }
    }
}
