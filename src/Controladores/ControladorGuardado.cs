/*
 * Keeps the player's saved progress in fields and in PlayerPrefs: points, three record distances,
 * the carrilanas count, the selected carrilana, the escudo count and the start-controls flag.
 * Start calls Cargar to fill the fields from PlayerPrefs, and Gardar writes them all back. The
 * small update methods (CarrilanaNova, Escudo, SumaPuntos, NovoRecord and others) each write their
 * own key at once, so progress is stored without a call to Gardar. Reiniciar zeroes every key,
 * reloads the fields and then asks Transicions to load "InicioVolta".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControladorGuardado : MonoBehaviour
{
    [Header("Datos")]
    public float puntos;
    /// <summary>
    /// Slots 0 to 2 map to the keys "record0" to "record2". The list must already hold at least
    /// three elements, because Cargar and NovoRecord assign by index and never Add.
    /// </summary>
    public List<float> recordList;
    public int carrilanas;
    public int carrilana;
    public int escudo;

    public string escea;

    [Header("Control xogo")]
    public bool controisInicio;
    public bool tipoMusica;

    public string tipoEscea;

    [Header("Logros")]
    public List<bool> logros;

    [Header("Música menú")]
    public AudioSource musicaBit;
    public AudioSource musicaOrixinal;

    public CaralladasCarrilanaMenu caralladasCarrilanaMenu;
    public Transicions transicions;

    void Start()
    {
        Cargar();
    }

    public void Cargar()
    {
        // GetInt returns 0 for a missing key, so on a first run controisInicio is false. A stored
        // value other than 0 or 1 leaves the field as it was.
        if (PlayerPrefs.GetInt("controisInicio") == 0)
        {
            controisInicio = false;
        }
        if (PlayerPrefs.GetInt("controisInicio") == 1)
        {
            controisInicio = true;
        }

        // Every load resets the music flag both in the field and in PlayerPrefs. This lets the
        // next CambioMusicas call see a stored value below 1 again.
        tipoMusica = false;

        PlayerPrefs.SetInt("tipoMusica", 0);

        for (int r = 0; r < 3; r++)
        {
            recordList[r] = PlayerPrefs.GetFloat("record"+r);
        }

        puntos = PlayerPrefs.GetFloat("puntos");

        carrilanas = PlayerPrefs.GetInt("carrilanas");
        carrilana = PlayerPrefs.GetInt("carrilana", 0);

        escudo = PlayerPrefs.GetInt("escudo");
    }

    public void Gardar()
    {
        for (int r = 0; r < 3; r++)
        {
            PlayerPrefs.SetFloat("record"+r, recordList[r]);
        }
        PlayerPrefs.SetFloat("puntos", puntos);

        PlayerPrefs.SetInt("carrilanas", carrilanas);
        PlayerPrefs.SetInt("carrilana", carrilana);

        PlayerPrefs.SetInt("escudo", escudo);
    }

    public void Reiniciar()
    {
        PlayerPrefs.SetInt("controisInicio", 0);
        PlayerPrefs.SetInt("tipoMusica", 0);

        for (int r = 0; r < 3; r++)
        {
            PlayerPrefs.SetFloat("record" + r, 0f);
            PlayerPrefs.SetFloat("recordTrocado" + r, 0f);
        }

        PlayerPrefs.SetInt("trocados", 0);

        PlayerPrefs.SetFloat("puntos", 0f);

        PlayerPrefs.SetInt("carrilanas", 0);

        PlayerPrefs.SetInt("carrilana", 0);

        PlayerPrefs.SetInt("escudo", 0);


        // Reloading after zeroing makes the fields match the cleared PlayerPrefs before the scene
        // changes.
        Cargar();

        transicions.CargarEscea("InicioVolta");
    }

    public void CambioControisInicio()
    {
        controisInicio = !controisInicio;

        if (controisInicio)
        {
            PlayerPrefs.SetInt("controisInicio", 1);
        }
        if (!controisInicio)
        {
            PlayerPrefs.SetInt("controisInicio", 0);
        }
    }

    /// <summary>
    /// The music change happens only on a toggle to true, and only while the stored flag is below
    /// 1. After a load, the first toggle calls CambioMusicaOrixinal and stores 1. The second toggle
    /// only sets the field to false. The third toggle sets it to true again but finds 1 stored, so
    /// nothing is called until the next Cargar.
    /// </summary>
    public void CambioMusicas()
    {
        tipoMusica = !tipoMusica;

        if (tipoMusica)
        {
            if (PlayerPrefs.GetInt("tipoMusica") < 1)
            {
                caralladasCarrilanaMenu.CambioMusicaOrixinal();
            }
            PlayerPrefs.SetInt("tipoMusica", 1);
        }
    }

    public void CarrilanaNova()
    {
        // The count is reread from PlayerPrefs before the increment, so the stored value is the
        // base even if the field is stale.
        carrilanas = PlayerPrefs.GetInt("carrilanas");
        carrilanas++;
        PlayerPrefs.SetInt("carrilanas", carrilanas);
    }

    public void Escudo()
    {
        // The stored value is reloaded only when the field is zero or negative. For example, with
        // field 0 and stored 2 the result is 3, saved back. With field 0 and nothing stored the
        // result is 1.
        if (escudo <= 0)
        {
            escudo = PlayerPrefs.GetInt("escudo");
        }

        escudo++;

        PlayerPrefs.SetInt("escudo", escudo);
    }

    /// <summary>
    /// Uses the same reload rule as Escudo, then decrements and saves. With field 0 and stored 2
    /// the result is 1.
    /// </summary>
    public void ForaEscudo()
    {
        if (escudo <= 0)
        {
            escudo = PlayerPrefs.GetInt("escudo");
        }

        escudo--;

        PlayerPrefs.SetInt("escudo", escudo);
    }

    public void SumaPuntos(float cantidade)
    {
        // The stored total is reloaded only when the field is zero or negative. For example, with
        // puntos 0, stored 120 and cantidade 30, the saved total becomes 150.
        if (puntos <= 0)
        {
            puntos = PlayerPrefs.GetFloat("puntos");
        }

        puntos+=cantidade;

        PlayerPrefs.SetFloat("puntos", puntos);
    }

    public void RestaPuntos(float cantidade)
    {
        // Uses the same reload rule as SumaPuntos. With field 0, stored 120 and cantidade 20, the
        // saved total becomes 100.
        if(puntos <= 0)
        {
            puntos = PlayerPrefs.GetFloat("puntos");
        }

        puntos -= cantidade;

        PlayerPrefs.SetFloat("puntos", puntos);
    }

    /// <summary>
    /// Writes a single slot and persists it. Moving lower records down is left to the caller:
    /// ControladorInterfaz.UIFinal moves them before writing the new one.
    /// </summary>
    public void NovoRecord(int posicion, float record)
    {
        recordList[posicion] = record;

        PlayerPrefs.SetFloat("record" + posicion, recordList[posicion]);
    }
}
