/*
 * Every frame copies velocidadeAnimacion from the ControladorEstrada set through Personaxe into
 * the Animator's Velocidade parameter, skipping values of zero or below so that the last positive
 * speed stays set.
 */
using UnityEngine;

public class SaltoVelocidade : MonoBehaviour
{
    public ControladorEstrada controladorEstrada;
    public float velocidade;
    public Animator anim;

    private void Update()
    {
        velocidade = controladorEstrada.velocidadeAnimacion;

        if(velocidade > 0)
        {
            anim.SetFloat("Velocidade", velocidade);
        }
    }

    public void Personaxe(ControladorEstrada controladorEstradaInput, Animator animInput)
    {
        controladorEstrada = controladorEstradaInput;

        anim = animInput;
    }
}
