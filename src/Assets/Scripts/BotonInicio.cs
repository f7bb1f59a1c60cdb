using Cinemachine;
using UnityEngine;

/// <summary>
/// Menu button pressed by driving the menu kart onto its trigger and released when it leaves.
/// </summary>
public class BotonInicio : MonoBehaviour
{
    public Animator animator;
    public BoxCollider barreira;
    public Transicions controladorTransicion;
    public int tipoBoton;
    public string escea;
    public ControladorGuardado controladorGuardado;
    public Transicions controladorTransicions;
    private void OnTriggerEnter(Collider coll)
    {
        // Only colliders on layer 8 count, and the kart script is looked up in their parents.
        if (coll.gameObject.layer == 8)
        {
            CaralladasCarrilanaMenu carro = coll.gameObject.GetComponentInParent<CaralladasCarrilanaMenu>();
            //otramos a animacion
            BotonPulsado(carro.xogando);
        }
    }

    private void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.layer == 8)
        {
            CaralladasCarrilanaMenu carro = coll.gameObject.GetComponentInParent<CaralladasCarrilanaMenu>();
            //otramos a animacion
            BotonDespulsado(carro.xogando);
        }        
    }

    //Otras las animaciones del boton
    private void BotonPulsado(bool dous)
    {
        //Otro la animacion como boton pulsado
        animator.SetTrigger("Pulsado");
        // While pressed, the barrier collider's centre moves to z 15. The release handler puts it
        // back at z 0.
        barreira.center = new Vector3(0, 9, 15);
        //si es el boton de jugar, carga la escea de seleccionar
        if (!dous)
        {
            if (tipoBoton == 0)
            {
                controladorTransicion.CargarEscea(escea);
            }
            else if (tipoBoton == 1)
            {
                //si es el boton de mostrar, activa el menu correspondiente
                controladorTransicions.ControisInicio();                             
            }       
        }
        if(tipoBoton == 2)
        {
            controladorGuardado.CambioMusicas();
        }      
        // Plays on every press, whatever the button type.
        controladorTransicions.BotonSon();
    }
    private void BotonDespulsado(bool dous)
    {
        //Otro la animacion como boton despulsado
        animator.SetTrigger("Despulsado");
        barreira.center = new Vector3(0, 9, 0);
        // Only button type 1 undoes anything on release, and only when xogando is false.
        if (tipoBoton == 1)
        {
            if(!dous)
            {
                controladorTransicions.QuitarControisInicio();                               
            }            
        }
    }
}
