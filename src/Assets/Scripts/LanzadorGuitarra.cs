/*
 * Throws the guitar along the character's current lane. LanzamentoGuitarra spawns a collider copy
 * at that lane's origin, sets its lane trigger and plays the throw animation. DesactivarGuitarra
 * then hides the held guitar and removes the thrown copy after 0.75 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LanzadorGuitarra : MonoBehaviour
{
    public GameObject colliderGuitarra;

    public GameObject obxectoGuitarra;

    public Animator animatorGuitarra;
    public Animator animatorGuitarraObx;

    public ControladorPersonaxeUn controladorPersonaxe;

    public int carril;

    public List<Vector3> posicionOrixe;

    public void LanzamentoGuitarra()
    {
        // Lanes 1, 2 and 3 map to posicionOrixe entries 0, 1 and 2 and to the triggers "Un",
        // "Dous" and "Tres". Any other lane spawns nothing but still plays the throw.
        carril = controladorPersonaxe.carril;

        if(carril == 1)
        {
            GameObject go = Instantiate(colliderGuitarra, posicionOrixe[0], Quaternion.identity);
            animatorGuitarraObx = go.GetComponent<Animator>();
            animatorGuitarraObx.SetTrigger("Un");
        }

        if(carril == 2)
        {
            GameObject go = Instantiate(colliderGuitarra, posicionOrixe[1], Quaternion.identity);
            animatorGuitarraObx = go.GetComponent<Animator>();
            animatorGuitarraObx.SetTrigger("Dous");
        }

        if(carril == 3)
        {
            GameObject go = Instantiate(colliderGuitarra, posicionOrixe[2], Quaternion.identity);
            animatorGuitarraObx = go.GetComponent<Animator>();
            animatorGuitarraObx.SetTrigger("Tres");
        }
        
        animatorGuitarra.SetTrigger("Lanzamento");
        StartCoroutine(DesactivarGuitarra());
    }

    public IEnumerator DesactivarGuitarra()
    {
        obxectoGuitarra.SetActive(false);
        // The lookup happens before the wait. Unity adds "(Clone)" to the names of instantiated
        // copies, so this finds an active copy of a prefab named GuitarraObx.
        GameObject guitarra = GameObject.Find("GuitarraObx(Clone)");

        yield return new WaitForSeconds(0.75f);
        // The held guitar goes back to the middle lane's origin before the copy is destroyed.
        obxectoGuitarra.transform.localPosition = posicionOrixe[1];
        Destroy(guitarra);
    }
}
