/*
 * Runs the game's on-screen interface from the pre-game panel through the HUD to the end screen.
 * Start fills the pre-game panel from the character and PlayerPrefs. It then either shows the
 * controls canvas or starts the game at once, depending on the saved "controisInicio" flag. Update
 * keeps refreshing that panel until inicioXogo is set, and every frame it shows metres (distance
 * divided by 5), points and item icons. It also runs a three-second combo window: OperacionPuntos
 * adds gains into recargaPuntos, and when the timer runs out Update pays a tiered bonus to
 * ControladorXogo. FinalXogo shows the death art and text, then starts UIFinal. After half a
 * second, UIFinal ranks the run against the three saved records and adds the run's points to the
 * saved total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControladorInterfaz : MonoBehaviour
{
    [Header("Canvas")]
    public GameObject canvasControis;
    public Animator canvasControisAnim;
    public AudioSource musicaCanvasControis;
    public GameObject canvasFinal;
    public GameObject canvasUI;

    [Header("Debuxos final")]
    public GameObject cunetaMorte;
    public GameObject obsChanMorte;
    public GameObject obsAereoMorte;
    public GameObject novoRecordVenta;

    [Header("Textos")]
    public Text metrosText;
    public Text metrosSText;
    public Text puntosText;
    public Text puntosSText;
    public Text puntosOperacionText;
    public Text puntosOperacionTextS;
    public Text puntosOperacionTextInvincible;
    public Text puntosOperacionTextSInvincible;
    public Text resultadoText;
    public Text morteText;
    public Text textoControis;
    public Text numeroVentolins;
    public Text recordText;
    public Text multiplicadorText;
    public Text multiplicadorTextS;
    public List<Text> recordsGameplayText;
    public Text metrosIniciaisText;
    public Text metrosIniciaisTextS;
    public Text reiniciarText;

    public GameObject controlInicio;
    public GameObject controlGuitarra;
    public GameObject controlSalto;
    public GameObject controlOtomano;

    [Header("Imaxes")]
    public Image otomanoImaxe;
    public Image ventolinImaxe;
    public Image guitarraImaxe;
    /// <summary>
    /// This list is indexed by controladorPersonaxe.carrilana. The loops that hide its entries
    /// assume exactly nine, so that index must stay between 0 and 8. carrilanaInicioImaxe and
    /// reforzoInicioImaxe follow the same rule.
    /// </summary>
    public List<GameObject> carrilana;
    public Image reforzoImaxe;
    public Image ventolinInicioImaxe;
    public Image guitarraInicioImaxe;
    public List<GameObject> carrilanaInicioImaxe;
    public List<Image> reforzoInicioImaxe;

    [Header("Cores")]
    public Color imaxeActiva;
    public Color imaxeInactiva;
    public Color corMenos;
    public Color corMais;
    public Color corNeutro;
    public Color corMultiI;
    public Color corMultiII;
    public Color corMultiIII;

    [Header("Animators")]
    public Animator animTextoControis;

    [Header("Scripts")]
    public ControladorXogo controladorXogo;
    public ControladorPersonaxeUn controladorPersonaxe;
    public ControladorGuardado controladorGuardado;
    public ControladorSon controladorSon;

    [Header("Datos")]
    public List<float> record;
    public bool novoRecord;
    public int novoRecordPosicion;
    public float distanciaPercorrida;
    /// <summary>
    /// Seconds left in the current combo window. Every OperacionPuntos call sets it to 3, and a
    /// non-invincible loss sets it to 0.
    /// </summary>
    public float recargaPuntosTempo;
    /// <summary>
    /// Sum of the gains in the current combo window. Update pays it out by tier when the timer
    /// expires and then resets it to 0.
    /// </summary>
    public float recargaPuntos;
    public bool invincible;
    public string controlActivo;

    public List<GameObject> moedasRecord;

    /// <summary>
    /// Set only by InicioXogo. Once it is true, Update stops refreshing the pre-game panel and
    /// ignores the Return key.
    /// </summary>
    public bool inicioXogo;



    public void Start()
    {
        // Custom format "#000" rounds and pads to at least three digits, so a distance of 42 units
        // shows as 8.4 → "008m".
        metrosIniciaisText.text = ((controladorXogo.distanciaPercorrida / 5f).ToString("#000") + "m");
        metrosIniciaisTextS.text = ((controladorXogo.distanciaPercorrida / 5f).ToString("#000") + "m");

        if (controladorPersonaxe.ventolins >= 1)
        {
            ventolinInicioImaxe.color = imaxeActiva;
        }

        if (PlayerPrefs.GetInt("guitarra")==1)
        {
            guitarraInicioImaxe.color = imaxeActiva;
        }

        // The reinforcement icons are touched only when vida is at least 2. All nine are dimmed
        // and then the selected carrilana's icon is lit. Below 2, their colours stay unchanged.
        if (controladorPersonaxe.vida >= 2)
        {
            for (int r = 0; r < 9; r++)
            {
                reforzoInicioImaxe[r].color = imaxeInactiva;
            }
            reforzoInicioImaxe[controladorPersonaxe.carrilana].color = imaxeActiva;
        }

        for (int c = 0; c<9; c++)
        {
            carrilanaInicioImaxe[c].SetActive(false);
        }
        carrilanaInicioImaxe[controladorPersonaxe.carrilana].SetActive(true);

        cunetaMorte.SetActive(false);
        obsChanMorte.SetActive(false);
        obsAereoMorte.SetActive(false);
        canvasFinal.SetActive(false);
        // A stored 0 (the default for a missing key) shows the controls canvas. A stored 1 starts
        // the game without it. Any other value does neither.
        if(PlayerPrefs.GetInt("controisInicio")== 0)
        {
            canvasControis.SetActive(true);
        }else if (PlayerPrefs.GetInt("controisInicio") == 1)
        {
            controladorXogo.InicioXogo();
        }


        novoRecord = false;

        recargaPuntos = 0f;
    }

    public void Update()
    {
        // This repeats Start's panel refresh every frame, so changes to the character appear
        // before the game begins. Pressing Return starts the game as well.
        if (!inicioXogo)
        {
            metrosIniciaisText.text = ((controladorXogo.distanciaPercorrida / 5f).ToString("#000") + "m");
            metrosIniciaisTextS.text = ((controladorXogo.distanciaPercorrida / 5f).ToString("#000") + "m");

            if (controladorPersonaxe.ventolins >= 1)
            {
                ventolinInicioImaxe.color = imaxeActiva;
            }

            if (PlayerPrefs.GetInt("guitarra") == 1)
            {
                guitarraInicioImaxe.color = imaxeActiva;
            }

            if (controladorPersonaxe.vida >= 2)
            {
                for (int r = 0; r < 9; r++)
                {
                    reforzoInicioImaxe[r].color = imaxeInactiva;
                }
                reforzoInicioImaxe[controladorPersonaxe.carrilana].color = imaxeActiva;
            }

            for (int c = 0; c < 9; c++)
            {
                carrilanaInicioImaxe[c].SetActive(false);
            }
            carrilanaInicioImaxe[controladorPersonaxe.carrilana].SetActive(true);

            if (Input.GetKeyDown(KeyCode.Return))
            {
                controladorXogo.InicioXogo();
            }
        }

        distanciaPercorrida = controladorXogo.distanciaPercorrida / 5f;

        if (distanciaPercorrida < 1000f)
        {
            // Example: a value of 47.3 metres shows as "047m", and 1000.2 shows as "1000m".
            metrosText.text = (distanciaPercorrida.ToString("#000") + "m");
            metrosSText.text = (distanciaPercorrida.ToString("#000") + "m");
        }
        else if(distanciaPercorrida >= 1000f)
        {
            metrosText.text = (distanciaPercorrida.ToString("#0000") + "m");
            metrosSText.text = (distanciaPercorrida.ToString("#0000") + "m");
        }

        float puntos = controladorXogo.puntos;

        if (puntos < 1000f)
        {
            puntosText.text = (puntos.ToString("#000"));
            puntosSText.text = (puntos.ToString("#000"));
        }
        else if (puntos >= 1000f)
        {
            puntosText.text = (puntos.ToString("#0000"));
            puntosSText.text = (puntos.ToString("#0000"));
        }

        if (controladorPersonaxe.guitarra)
        {
            guitarraImaxe.color = imaxeActiva;
        }else
        {
            guitarraImaxe.color = imaxeInactiva;
        }

        int ventolins = controladorPersonaxe.ventolins;

        numeroVentolins.text =(ventolins.ToString()+"/3");

        if (ventolins > 0)
        {
            numeroVentolins.color = imaxeActiva;
            ventolinImaxe.color = imaxeActiva;
        }else
        {
            numeroVentolins.color = imaxeInactiva;
            ventolinImaxe.color = imaxeInactiva;
        }

        if (controladorPersonaxe.otomano)
        {
            otomanoImaxe.color = imaxeActiva;
        }else
        {
            otomanoImaxe.color = imaxeInactiva;
        }

        invincible = controladorPersonaxe.otomano;



        // A non-zero timer counts down. Once it reaches zero, the accumulated gains pay out by
        // tier, matching the labels set in OperacionPuntos. From 5 up to under 10 pays half (8 →
        // 4). From 10 up to under 30 pays the same amount again (12 → 12). From 30 up to under 100
        // pays four times (40 → 160). Below 5 or at 100 or more, nothing is paid.
        if (recargaPuntosTempo > 0)
        {
            recargaPuntosTempo -= Time.deltaTime;
        }
        else if (recargaPuntosTempo <= 0)
        {
            if (recargaPuntos >= 5 && recargaPuntos < 10)
            {
                controladorXogo.PuntosMais(recargaPuntos / 2);
            }else if (recargaPuntos >= 10 && recargaPuntos < 30)
            {
                controladorXogo.PuntosMais(recargaPuntos);
            }else if (recargaPuntos >= 30 && recargaPuntos < 100)
            {
                controladorXogo.PuntosMais(recargaPuntos * 4);
            }

            // Resetting to zero means that later frames with the timer still at zero pay nothing.
            // They only clear the combo texts again.
            recargaPuntos = 0f;

            puntosOperacionText.text = ("");
            puntosOperacionTextS.text = ("");
            multiplicadorText.text = ("");
            multiplicadorTextS.text = ("");

            puntosOperacionTextS.color = corNeutro;
            if (invincible)
            {
                puntosOperacionTextInvincible.text = ("±0");
                puntosOperacionTextSInvincible.text = ("±0");
                puntosOperacionTextSInvincible.color = corNeutro;
            }
        }
    }

    public void MoedasRecord()
    {
        
    }

    public void ReforzoCarrilanaSi(){
        reforzoImaxe.color = imaxeActiva;
    }
    public void ReforzoCarrilanaNon()
    {
        reforzoImaxe.color = imaxeInactiva;
    }

    public void OperacionPuntos(bool signo, float cantidade)
    {
        // Every call restarts the three-second window, so gains that arrive less than three
        // seconds apart keep adding to one combo.
        recargaPuntosTempo = 3f;

        // While invincible (otomano), a loss counts as a gain: cantidade is added and shown with
        // "+".
        if (signo || invincible)
        {
            if (recargaPuntosTempo > 0)
            {
                recargaPuntos += cantidade;

                puntosOperacionText.text = ("+" + recargaPuntos);
                puntosOperacionTextS.text = ("+" + recargaPuntos);

                puntosOperacionTextS.color = corMais;
            }

            // Tier labels by running total: under 5 shows none, 5 to 9.99 shows x1'5, 10 to 29.99
            // shows x2, and 30 to 99.99 shows x5. At 100 or more the previous label stays.
            if (recargaPuntos < 5)
            {
                multiplicadorText.text = ("");
                multiplicadorTextS.text = ("");
                multiplicadorText.color = corNeutro;
            }else if (recargaPuntos >= 5 && recargaPuntos < 10)
            {
                multiplicadorText.text = ("x1'5");
                multiplicadorTextS.text = ("x1'5");
                multiplicadorText.color = corMultiI;
            }else if (recargaPuntos >= 10 && recargaPuntos < 30)
            {
                multiplicadorText.text = ("x2");
                multiplicadorTextS.text = ("x2");
                multiplicadorText.color = corMultiII;
            }
            else if(recargaPuntos >= 30 && recargaPuntos < 100)
            {
                multiplicadorText.text = ("x5");
                multiplicadorTextS.text = ("x5");
                multiplicadorText.color = corMultiIII;
            }

            if (invincible)
            {
                puntosOperacionTextInvincible.text = ("+" + recargaPuntos);
                puntosOperacionTextSInvincible.text = ("+" + recargaPuntos);

                puntosOperacionTextSInvincible.color = corMais;
            }
        }

        if (!signo && !invincible)
        {
            // Zeroing the timer without clearing recargaPuntos ends the combo at once. On the next
            // Update frame the accumulated total is paid by tier; for example, gains of 12
            // followed by a loss pay PuntosMais(12).
            recargaPuntosTempo = 0f;

            puntosOperacionText.text = ("-" + cantidade);
            puntosOperacionTextS.text = ("-" + cantidade);

            puntosOperacionTextS.color = corMenos;
        }
    }

    public void InicioXogo()
    {
        // Plays the "Fora" trigger on the controls canvas, pauses its music, shows the HUD with
        // only the selected carrilana visible, and shows the first control hint.
        canvasControisAnim.SetTrigger("Fora");
        musicaCanvasControis.Pause();
        canvasUI.SetActive(true);

        for (int c = 0; c < 9;c++)
        {
            carrilana[c].SetActive(false);
        }
        carrilana[controladorPersonaxe.carrilana].SetActive(true);

        controlInicio.SetActive(true);

        inicioXogo = true;
    }

    /// <summary>
    /// The hints advance from inicio to guitarra to salto to otomano. Each step hides the earlier
    /// hints so that only one shows at a time.
    /// </summary>
    public void ControlGuitarra()
    {
        controlGuitarra.SetActive(true);
        controlInicio.SetActive(false);
    }

    public void ControlSalto()
    {
        controlSalto.SetActive(true);
        controlGuitarra.SetActive(false);
        controlInicio.SetActive(false);
    }

    public void ControlOtomano()
    {
        controlOtomano.SetActive(true);
        controlGuitarra.SetActive(false);
        controlInicio.SetActive(false);
        controlSalto.SetActive(false);
    }

    public void FinalXogo(string tipoFinal)
    {
        canvasUI.SetActive(false);

        resultadoText.text = ("PUNTUACIÓN FINAL:\n" + distanciaPercorrida.ToString("#0000") + " metros - "+controladorXogo.puntos.ToString("#000")+ " puntos");

        if (tipoFinal == "cuneta")
        {
            // The int overload of Random.Range excludes its upper bound, so t is 0 or 1 and one of
            // the two messages is always chosen.
            int t = Random.Range(0, 2);

            if (t == 0)
            {
                morteText.text = ("Seica acabaches de lado");
            }
            if (t == 1)
            {
                morteText.text = ("Seica fuches parar á cuneta");
            }

            cunetaMorte.SetActive(true);
        }

        if (tipoFinal == "obsChan")
        {
            int t = Random.Range(0, 2);

            if (t == 0)
            {
                morteText.text = ("Seica estoupaches");
            }
            if (t == 1)
            {
                morteText.text = ("Seica petaches");
            }

            obsChanMorte.SetActive(true);
        }

        if (tipoFinal == "obsAereo")
        {
            int t = Random.Range(0, 2);

            if (t == 0)
            {
                morteText.text = ("Seica vos tirou a gaivota");
            }
            if (t == 1)
            {
                morteText.text = ("Seica tivestedes que tervos agachado");
            }

            obsAereoMorte.SetActive(true);
        }

        // The end dialogue starts now, while the end canvas appears only after UIFinal's delay.
        controladorSon.DialogoFinal(tipoFinal);

        StartCoroutine(UIFinal());
    }

    public IEnumerator UIFinal()
    {
        // Waits half a second before showing the end canvas.
        yield return new WaitForSeconds(0.5f);
        canvasFinal.SetActive(true);

        // The restart distance is divided by 5, like the live distance, before it is formatted.
        reiniciarText.text = ("REINICIAR DENDE "+ (PlayerPrefs.GetFloat("distanciaReinicio")/5).ToString("#0000")+"m");

        // Slot 0 is the best record. The loop takes the first slot the run beats, and novoRecord
        // stops any later slot from matching. It is reset only in Start, so there is at most one
        // record per scene load.
        for (int r = 0; r < 3; r++)
        {
            record[r] = PlayerPrefs.GetFloat("record"+r);

            if (distanciaPercorrida > record[r] && !novoRecord)
            {

                novoRecord = true;
                novoRecordPosicion = r;

                // Lower records move down before the new one is written, and slot 1 is copied to 2
                // before slot 0 is copied to 1 so nothing is overwritten. For example, with
                // records 900, 500, 200 and a run of 600, the run takes slot 1 and 500 moves to
                // slot 2, giving 900, 600, 500.
                if(novoRecordPosicion == 0)
                {
                    controladorGuardado.NovoRecord(2, PlayerPrefs.GetFloat("record1"));
                    controladorGuardado.NovoRecord(1, PlayerPrefs.GetFloat("record0"));
                    moedasRecord[0].SetActive(true);
                    moedasRecord[1].SetActive(false);
                    moedasRecord[2].SetActive(false);
                }else if (novoRecordPosicion == 1)
                {
                    controladorGuardado.NovoRecord(2, PlayerPrefs.GetFloat("record1"));
                    moedasRecord[0].SetActive(false);
                    moedasRecord[1].SetActive(true);
                    moedasRecord[2].SetActive(false);
                }else if(novoRecordPosicion == 2)
                {
                    moedasRecord[0].SetActive(false);
                    moedasRecord[1].SetActive(false);
                    moedasRecord[2].SetActive(true);
                }

                controladorGuardado.NovoRecord(novoRecordPosicion, distanciaPercorrida);
                novoRecordVenta.SetActive(true);

                recordText.text = (distanciaPercorrida.ToString("#0000")+" METROS");
            }
        }

        // Adds this run's points to the saved total via ControladorGuardado.SumaPuntos.
        controladorGuardado.SumaPuntos(controladorXogo.puntos);
    }


    public void TextoBotonControis()
    {
        // The button label and its "Si"/"Non" animation follow the stored flag: 1 means the game
        // starts without the controls screen.
        if (PlayerPrefs.GetInt("controisInicio") == 1)
        {
            textoControis.text = ("SEN CONTROIS\nÓ COMEZO");
            animTextoControis.SetTrigger("Si");
        }else if (PlayerPrefs.GetInt("controisInicio") == 0)
        {
            textoControis.text = ("CONTROIS\nÓ COMEZO");
            animTextoControis.SetTrigger("Non");
        }
    }

    /// <summary>
    /// Replaces the character that Start, Update and the other methods read from.
    /// </summary>
    public void Personaxe(ControladorPersonaxeUn controladorPersonaxeInput)
    {
        controladorPersonaxe = controladorPersonaxeInput;
    }
}
