/*
 * Hides its own object half a second after it starts or after being armed. Every layer-10 object
 * it touches is sent back through VelocidadePickup.ReinicioPos.
 */
using System.Collections;
using UnityEngine;

public class EliminadorTronco : MonoBehaviour
{
    bool preparado;

    private void Start() 
    {
        StartCoroutine(ForaEliminador());
    }

    /// <summary>
    /// Passing true arms it without starting anything. On the next Update preparado is true, so
    /// this is called with false, which starts the half-second hide and disarms it.
    /// </summary>
    public void ActivadorCorrutina(bool state)
    {
        if(preparado)
        {
            StartCoroutine(ForaEliminador());
        }
        preparado = state;
    }

    private void Update() 
    {
        if(preparado && this.gameObject)
        {
            ActivadorCorrutina(false);
        } 
    }

    public IEnumerator ForaEliminador()
    {
        yield return new WaitForSeconds(.5f);
        this.gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider coll) 
    {
        if(coll.gameObject.layer == 10)
        {
            coll.gameObject.GetComponent<VelocidadePickup>().ReinicioPos(coll.gameObject.layer);
        }
    }
}
