/*
 * Resets a group of pickups so it can appear again. Reinicio reactivates them, puts them back at
 * their start positions, flags their animation to restart and hides the group.
 */
using System.Collections.Generic;
using UnityEngine;

public class DesactivadorPickups : MonoBehaviour
{
    public List<GameObject> contido;

    public Vector3 posInicial;

    public bool complexa;
    public List<Vector3> posicionsIniciais;

     public void Reinicio()
    {
        // Exactly the first three entries are reset, so contido needs at least three entries, and
        // so does posicionsIniciais when complexa is set.
        for(int i = 0; i < 3; i++)
        {
            contido[i].SetActive(true);

            // Plain groups share one start position; complexa groups use one position per entry.
            if(!complexa)
            {
                contido[i].transform.position = posInicial;
            }
            else if(complexa)
            {
                contido[i].transform.position = posicionsIniciais[i];
            }
            contido[i].GetComponent<VelocidadePickup>().comezoAnim = true;
        }

        this.gameObject.SetActive(false);
    }
}
