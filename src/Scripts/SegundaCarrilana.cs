/*
 * Drives a second vehicle with the DousVertical and DousHorizontal axes and switches Cinemachine
 * cameras and menu music around a two-player session. While idle, Update holds the approach camera
 * at priority 30. Xogar lifts both rally cameras to 50 and starts raising the music pitch;
 * ForaDous drops them, brings the single-player camera to 20 and lowers the pitch until the object
 * destroys itself. FixedUpdate runs input, thrust, sideways damping and steering in that order,
 * and Acelerar's comparacionVelocidade feeds Update's sound, animation and collision checks.
 */
using Cinemachine;
using UnityEngine;

public class SegundaCarrilana : MonoBehaviour
{
    public CinemachineVirtualCamera camaraAchegamento;
    public CinemachineVirtualCamera camaraPrimeiroXogadorRally;
    public CinemachineVirtualCamera camaraSegundoXogadorRally;
    public CinemachineVirtualCamera camaraUnXogador;

    public GameObject controladorCamX1;
    public GameObject controladorCamX2;
    public GameObject camX1;
    public GameObject camX2;
    public GameObject controladroCam1X;

    public bool xogando;
    public bool baixarMusica;

    /// <summary>
    /// Fraction of sideways velocity kept each physics step: 0 removes sliding, 1 keeps all of it.
    /// </summary>
    public float derrape;
    public float velocidadeRot;
    public float aceleracion;
    public float anguloRotacion;
    /// <summary>
    /// inputX holds the DousVertical axis and drives thrust; inputY holds DousHorizontal and drives
    /// steering.
    /// </summary>
    public float inputX;
    public float inputY;
    public float velocidadeMaxima;
    /// <summary>
    /// Signed speed along transform.up from the last physics step; negative when reversing.
    /// </summary>
    public float comparacionVelocidade;
    public float velocidade;


    public CaralladasCarrilanaMenu carrilanaMenu;

    public Rigidbody rb;

    public AudioSource carrilanaSon;
    public AudioSource musicaMenu;
    public AudioSource choqueSon;

    public GameObject spriteZona;
    public GameObject uiCanvasComo;

    public Animator anim;

    private void Start()
    {
        xogando = false;

        camaraAchegamento.Priority = 30;
    }

    private void Update()
    {
        // Reasserts priority 30 on every idle frame. ForaDous sets baixarMusica, so its drop to 1
        // is not undone here.
        if (!xogando && !baixarMusica)
        {
            camaraAchegamento.Priority = 30;
        }

        if (carrilanaMenu.zonaDous == true)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                Xogar();
            }
        }

        if (xogando && Input.GetKeyDown(KeyCode.X))
        {
            ForaDous();
        }

        if (xogando == true && musicaMenu.isPlaying == true)
        {
            // Rises 0.00005 per frame, so from Xogar's 1.033 it reaches the 1.05 cap after 340
            // frames; the duration depends on frame rate.
            if (musicaMenu.pitch < 1.05f)
            {
                musicaMenu.pitch = musicaMenu.pitch + 0.00005f;
            }

            else if (musicaMenu.pitch >= 1.05f)
            {
                musicaMenu.pitch = 1.05f;
            }
        }

        if (baixarMusica == true)
        {
            // Falls 0.0001 per frame, taking 500 frames from 1.05. At 1.0 the whole object is
            // destroyed and cannot start again.
            if (musicaMenu.pitch > 1.0f)
            {
                musicaMenu.pitch = musicaMenu.pitch - 0.0001f;
            }

            else if (musicaMenu.pitch <= 1.0f)
            {
                musicaMenu.pitch = 1.0f;
                Destroy(gameObject);
            }
        }

        if (comparacionVelocidade > 0)
        {
            velocidade = comparacionVelocidade / velocidadeMaxima;
        }

        else if (comparacionVelocidade <= 0)
        {
            velocidade = 0;
        }

        if (velocidade > 0)
        {
            carrilanaSon.volume = velocidade / 5;
        }

        // Unlike velocidade, this ratio is not clamped at 0, so reversing sends a negative value.
        anim.SetFloat("Velocidade", comparacionVelocidade / velocidadeMaxima);

    }

    public void Xogar()
    {
        // Activates its own object, so a session can start even when this is called while the
        // object is inactive, as ForaPreDous leaves it.
        this.gameObject.SetActive(true);
        
        xogando = true;
        carrilanaMenu.xogando = true;
        uiCanvasComo.SetActive(false);

        // 50 outranks the approach camera's 30, so Cinemachine switches to the rally views.
        camaraPrimeiroXogadorRally.Priority = 50;
        camaraSegundoXogadorRally.Priority = 50;

        if (musicaMenu.isPlaying == true)
        {
            musicaMenu.pitch = 1.033f;
        }
        controladorCamX1.SetActive(true);
        controladorCamX2.SetActive(true);
        controladroCam1X.SetActive(false);

        spriteZona.SetActive(false);
        

    }

    public void ForaDous()
    {
        xogando = false;
        carrilanaMenu.xogando = false;

        camaraPrimeiroXogadorRally.Priority = 1;
        camaraSegundoXogadorRally.Priority = 1;

        camaraAchegamento.Priority = 1;

        baixarMusica = true;

        controladorCamX1.SetActive(false);
        controladorCamX2.SetActive(false);
        camX1.SetActive(false);
        camX2.SetActive(false);
        controladroCam1X.SetActive(true);

        camaraUnXogador.Priority = 20;


    }

    /// <summary>
    /// Backs out before play has started: it acts only while xogando is false and deactivates the
    /// object, which halts its Update and FixedUpdate.
    /// </summary>
    public void ForaPreDous()
    {
        if (xogando == false)
        {

            camaraPrimeiroXogadorRally.Priority = 1;
            camaraSegundoXogadorRally.Priority = 1;

            camaraAchegamento.Priority = 1;

            if (musicaMenu.isPlaying == true)
            {
                musicaMenu.pitch = 1f;
            }

            controladorCamX1.SetActive(false);
            controladorCamX2.SetActive(false);
            controladroCam1X.SetActive(true);

            camaraUnXogador.Priority = 20;

            this.gameObject.SetActive(false);
        }

    }

    private void FixedUpdate()
    {
        InputsAcelerar();
        Acelerar();
        Derrapar();
        Xirar();
    }

    public void InputsAcelerar()
    {
        inputY = Input.GetAxis("DousHorizontal");
        inputX = Input.GetAxis("DousVertical");
    }

    public void Acelerar()
    {

        // Projection of velocity onto the forward axis: moving at (3,4,0) while facing (0,1,0)
        // gives 4.
        comparacionVelocidade = Vector3.Dot(transform.up, rb.velocity);

        // No thrust is added past top speed forward, past half of it in reverse, or when total
        // speed including sideways motion exceeds the maximum. These returns also skip the drag
        // and sound updates below.
        if (comparacionVelocidade > velocidadeMaxima && inputX > 0) { return; }
        if (comparacionVelocidade < -velocidadeMaxima * 0.5f && inputX < 0) { return; }
        if (rb.velocity.sqrMagnitude > velocidadeMaxima * velocidadeMaxima && inputX > 0) { return; }
        if (inputX == 0)
        {
            // With no throttle, drag eases toward 3 so the vehicle coasts to a stop; any throttle
            // removes drag entirely.
            rb.drag = Mathf.Lerp(rb.drag, 3f, Time.fixedDeltaTime * 3);
        }

        else { rb.drag = 0f; }

        // Snaps to rest when forward speed is within ±0.01 and no input is held, so the body does
        // not creep.
        if (comparacionVelocidade <= 0.01f && comparacionVelocidade >= -0.01f && inputX == 0 && inputY == 0)
        {
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;

        }

        Vector3 movementVector = transform.up * aceleracion * inputX;
        rb.AddForce(movementVector, ForceMode.Force);

        if (comparacionVelocidade > velocidadeMaxima / 10)
        {
            carrilanaSon.UnPause();
        }

        else
        {
            carrilanaSon.Pause();

        }
        carrilanaSon.volume = (comparacionVelocidade / velocidadeMaxima) * 0.15f;

    }

    public void Xirar()
    {
        // Steering scales with speed up to 6 units per second: at 3 it turns at half rate, and
        // standing still it cannot turn.
        float velocidadeAcelerar = rb.velocity.magnitude / 6;
        velocidadeAcelerar = Mathf.Clamp01(velocidadeAcelerar);

        anguloRotacion -= inputY * velocidadeRot * velocidadeAcelerar;

        // anguloRotacion accumulates, and the applied angle is that total times fixedDeltaTime. A
        // total of -900 with a 0.02 step gives -18 degrees about Z, which MoveRotation sets as an
        // absolute rotation.
        Quaternion rotacion = Quaternion.Euler(new Vector3(0f, 0f, anguloRotacion) * Time.fixedDeltaTime);
        rb.MoveRotation(rotacion);
    }

    public void Derrapar()
    {

        // Vector2.Dot drops the z components, so only motion in the XY plane is split into forward
        // and sideways parts.
        Vector3 forwardVelocity = transform.up * Vector2.Dot(rb.velocity, transform.up);
        Vector3 rightVelocity = transform.right * Vector2.Dot(rb.velocity, transform.right);
        // Any z velocity is discarded, and the sideways part is scaled by derrape each step: with
        // 0.5, a sideways speed of 2 becomes 1.
        rb.velocity = forwardVelocity + rightVelocity * derrape;



    }

    private void OnCollisionEnter(Collision coll)
    {
        // Uses the speed fraction from the last Update: impacts below 30% of top forward speed
        // make no sound and trigger nothing.
        if (velocidade > 0.3f)
        {
            choqueSon.Play();

            // Objects on layer 13 must carry an Animator with a Fora trigger.
            if (coll.gameObject.layer == 13)
            {
                coll.gameObject.GetComponent<Animator>().SetTrigger("Fora");
            }
        }
       
    }
}
