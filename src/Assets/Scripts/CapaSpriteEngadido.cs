/*
 * Each frame copies the lane and jump state from the character controller and sets the target
 * sprite's sorting order. It reads from the air list while jumping and from the ground list
 * otherwise, so the sprite layers correctly against each lane.
 */
using System.Collections.Generic;
using UnityEngine;

public class CapaSpriteEngadido : MonoBehaviour
{
    public ControladorPersonaxeUn controladorPersonaxe;
    public int carril;
    public bool salto;
    public SpriteRenderer spriteObxectivo;
    public List<int> listaOrdeChan;
    public List<int> listaOrdeAire;
     
    void Update()
    {
        carril = controladorPersonaxe.carril;
        salto = controladorPersonaxe.saltando;
        // Lanes 1 to 3 map to list indices 0 to 2, so both lists need at least three entries. For
        // any other lane value the previous sorting order is left as it was.
        if (salto)
        {
            if(carril == 1)
            {
                spriteObxectivo.sortingOrder = listaOrdeAire[0];
            }

            if (carril == 2)
            {
                spriteObxectivo.sortingOrder = listaOrdeAire[1];
            }

            if (carril == 3)
            {
                spriteObxectivo.sortingOrder = listaOrdeAire[2];
            }
        }

        if (!salto)
        {
            if (carril == 1)
            {
                spriteObxectivo.sortingOrder = listaOrdeChan[0];
            }

            if (carril == 2)
            {
                spriteObxectivo.sortingOrder = listaOrdeChan[1];
            }

            if (carril == 3)
            {
                spriteObxectivo.sortingOrder = listaOrdeChan[2];
            }
        }
    }
}
