using UnityEngine;

/// <summary>
/// Top-down kart physics. Forward is transform.up and rotation is only about z.
/// </summary>
public class CarrilanaMenu : MonoBehaviour
{
    public float derrape;
    public float velocidadeRot;
    public float aceleracion;
    public float anguloRotacion;
    public float inputX;
    public float inputY;
    public float velocidadeMaxima;
    public float comparacionVelocidade;
    public Rigidbody rb;
    public bool inputXBool;
    public bool inputXNegativoBool;
    public bool inputYBool;
    public bool inputYNegativoBool;
    public bool xCero;
    public bool yCero;

    private void Start()
    {
        // Clears the stored restart distance whenever the menu kart starts.
        PlayerPrefs.SetFloat("distanciaReinicio", 0);
    }

    private void FixedUpdate()
    {
        // Order matters: read input, push, strip sideways slide, then set rotation.
        InputsAcelerar();
        Acelerar();
        Derrapar();
        Xirar();
    }
    //Input System
    public void InputsAcelerar()
    {
        // inputX holds the Vertical axis (throttle) and inputY the Horizontal axis (steering). The
        // InputX and InputY methods likewise set the crossed flags.
        inputX = Input.GetAxis("Vertical");
        inputY = Input.GetAxis("Horizontal");
    }

    public void InputXMais()
    {
        inputYBool = true;
    }
    public void InputXMenos()
    {
        inputYNegativoBool = true;
    }
    public void InputYMais()
    {
        inputXBool = true;
    }
    public void InputYMenos()
    {
        inputXNegativoBool = true;
    }
    public void InputXCero()
    {
        xCero = true;
        inputYNegativoBool = false;
        inputYBool = false;
    }
    public void InputYCero()
    {
        yCero = true;
        inputXNegativoBool = false;
        inputXBool = false;
    }
    public void Acelerar()
    {
        //Velocidade do avance
        comparacionVelocidade = Vector3.Dot(transform.up, rb.velocity);
        //Sen velocidade máxima
        if (comparacionVelocidade > velocidadeMaxima && inputX > 0)
        {
            return;
        }
        //Limite da velocidade marcha atrás
        if (comparacionVelocidade < -velocidadeMaxima * 0.5f && inputX < 0)
        {
            return;
        }
        //Limite da velocidade absoluta
        if (rb.velocity.sqrMagnitude > velocidadeMaxima * velocidadeMaxima && inputX > 0)
        {
            return;
        }
        //Aumento do drag se non se esta pulsando a tecla de avance
        if (inputX == 0)
        {
            // With no throttle, drag eases toward 3. At a 0.02 s step that closes 6% of the gap
            // each step.
            rb.drag = Mathf.Lerp(rb.drag, 3.0f, Time.fixedDeltaTime * 3);
        }
        else
        {
            rb.drag = 0;
        }
        //Ao deterse reiniciar o angulo de velocidade do moto
        if (comparacionVelocidade <= 0.01f && comparacionVelocidade >= -0.01f && inputX == 0 && inputY == 0)
        {
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }
        //Impulsar o moto para arriba para adquirir velocidade e deterse
        Vector3 fuerza = (transform.up * aceleracion * inputX);
        rb.AddForce(fuerza, ForceMode.Force);
    }

    public void Xirar()
    {
        //Reducir velocidade do xiro por parte da velocidade absoluta do moto
        float velocidadeCalculo = rb.velocity.magnitude / 6;
        velocidadeCalculo = Mathf.Clamp01(velocidadeCalculo);

        //Angulo moto
        anguloRotacion -= inputY * velocidadeRot * velocidadeCalculo;

        //Asignación na rotación das ruedas
        Quaternion rotacion = Quaternion.Euler(new Vector3(0, 0, anguloRotacion) * Time.fixedDeltaTime);

        //Movemento da rotación
        rb.MoveRotation(rotacion);
    }

    public void Derrapar()
    {
        //Velocidade lateral máis velocidade adelantere
        Vector3 velocidadeAdelanteRelativa = transform.up * Vector2.Dot(rb.velocity, transform.up);
        // Vector2.Dot uses only x and y, so any z velocity is dropped.
        Vector3 velocidadeLateralRelativa = transform.right * Vector2.Dot(rb.velocity, transform.right);

        //Asignación da velocidade resultante
        rb.velocity = velocidadeAdelanteRelativa + velocidadeLateralRelativa * derrape;
    }
}
