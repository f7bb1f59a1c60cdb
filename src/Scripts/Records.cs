/*
 * Shows three stored distance records (record0, record1, record2 in PlayerPrefs) and lets the
 * player copy record0 into a separate recordTrocado list up to three times. A counter key,
 * trocados, runs from 0 to 3. It decides both what TrocarRecord does and how Textos arranges the
 * slots, and each call to TrocarRecord raises it by at most one and adds the copied distance to
 * the puntos total. Start fills the slots once, then Update redraws them through Textos every
 * frame, so values written by TrocarRecord or ReiniciarRecords appear without any notification. At
 * a count of 3 the same button hands off to controladorGuardado.Reiniciar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Records : MonoBehaviour
{
    /// <summary>
    /// Six texts forming three slots of two: indices 0-1, 2-3 and 4-5 always receive the same
    /// string. Slot 0 shows record0 or a banked value, and so on down.
    /// </summary>
    public List<Text> recordsText;
    /// <summary>
    /// Labels matching recordsText index for index; each reads TROCAR over a stored record or
    /// TROCADO over a recordTrocado value.
    /// </summary>
    public List<Text> nomesText;

    public AudioSource sonTrocado;
    public AudioSource sonNon;

    /// <summary>
    /// Shows the puntos total; puntosTextS always receives the same string.
    /// </summary>
    public Text puntosText;
    public Text puntosTextS;  

    public Text trocarText;
    public Text trocarTextS;

    public Text mensaxeText;
    public Text mensaxeTextS;

    public Text advertenciaText; 

    /// <summary>
    /// Receives Reiniciar from TrocarRecord once all three recordTrocado values are filled.
    /// </summary>
    public ControladorGuardado controladorGuardado;

    private void Start()
    {
        Cursor.visible = true;
        PlayerPrefs.SetFloat("distanciaReinicio", 0);

        for (int i = 0; i < 6; i++)
        {
            // "#0000" rounds to a whole number and pads to four digits, so 75.6 becomes "0076m". A
            // missing record0 reads as 9999, while a missing record1 or record2 reads as 0.
            recordsText[0].text = PlayerPrefs.GetFloat("record0", 9999).ToString("#0000") + "m";
            recordsText[1].text = PlayerPrefs.GetFloat("record0", 9999).ToString("#0000") + "m";
            recordsText[2].text = PlayerPrefs.GetFloat("record1", 0).ToString("#0000") + "m";
            recordsText[3].text = PlayerPrefs.GetFloat("record1", 0).ToString("#0000") + "m";
            recordsText[4].text = PlayerPrefs.GetFloat("record2", 0).ToString("#0000") + "m";
            recordsText[5].text = PlayerPrefs.GetFloat("record2", 0).ToString("#0000") + "m";

            // Every label starts as TROCAR; Textos switches the occupied slots to TROCADO on the
            // next frame.
            nomesText[0].text = "TROCAR";
            nomesText[1].text = "TROCAR";
            nomesText[2].text = "TROCAR";
            nomesText[3].text = "TROCAR";
            nomesText[4].text = "TROCAR";
            nomesText[5].text = "TROCAR";
        }

        

    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {     
            Cursor.visible = true;    
        }

        // Redrawing every frame keeps the slots in step with PlayerPrefs, whichever method changed
        // them.
        Textos();
    }

    public void SonTrocado()
    {
        sonTrocado.Play();
    }

    /// <summary>
    /// Clears the three recordTrocado values and sets the count back to 0. Textos has no branch for
    /// 0, so the slot texts keep their last strings until Start fills them again.
    /// </summary>
    public void ReiniciarRecords()
    {
        PlayerPrefs.SetFloat("recordTrocado0", 0);
        PlayerPrefs.SetFloat("recordTrocado1", 0);
        PlayerPrefs.SetFloat("recordTrocado2", 0);

        PlayerPrefs.SetInt("trocados", 0);
    }

    /// <summary>
    /// Places recordTrocado values among the stored records by rank: each one takes the first slot
    /// whose record it meets or beats, and stored records stay in the slots above it. For example,
    /// with count 1, record0 1000, record1 700 and recordTrocado0 800, the first test fails and the
    /// second passes, so slot 0 shows 1000m TROCAR and slot 1 shows 0800m TROCADO.
    /// </summary>
    private void Textos()
    {
        // With one value, slot 2 keeps what Start wrote in the first two cases. If recordTrocado0
        // is below all three records, no text changes.
        if(PlayerPrefs.GetInt("trocados") == 1)
        {
            if(PlayerPrefs.GetFloat("recordTrocado0") >= PlayerPrefs.GetFloat("record0"))
            {
                nomesText[0].text = "TROCADO";
                nomesText[1].text = "TROCADO";

                recordsText[0].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";
                recordsText[1].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";
            }

            else if(PlayerPrefs.GetFloat("recordTrocado0") >= PlayerPrefs.GetFloat("record1"))
            {
                nomesText[0].text = "TROCAR";
                nomesText[1].text = "TROCAR";

                recordsText[0].text = PlayerPrefs.GetFloat("record0", 9999).ToString("#0000") + "m";
                recordsText[1].text = PlayerPrefs.GetFloat("record0", 9999).ToString("#0000") + "m";


                nomesText[2].text = "TROCADO";
                nomesText[3].text = "TROCADO";

                recordsText[2].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";
                recordsText[3].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";

            }
            else if(PlayerPrefs.GetFloat("recordTrocado0") >= PlayerPrefs.GetFloat("record2"))
            {
                nomesText[0].text = "TROCAR";
                nomesText[1].text = "TROCAR";

                recordsText[0].text = PlayerPrefs.GetFloat("record0", 9999).ToString("#0000") + "m";
                recordsText[1].text = PlayerPrefs.GetFloat("record0", 9999).ToString("#0000") + "m";


                nomesText[2].text = "TROCAR";
                nomesText[3].text = "TROCAR";

                recordsText[2].text = PlayerPrefs.GetFloat("record1", 9999).ToString("#0000") + "m";
                recordsText[3].text = PlayerPrefs.GetFloat("record1", 9999).ToString("#0000") + "m";

                nomesText[4].text = "TROCADO";
                nomesText[5].text = "TROCADO";

                recordsText[4].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";
                recordsText[5].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";
            }

        }

        // Because TrocarRecord keeps recordTrocado0 above recordTrocado1, a failed first test puts
        // both values in slots 1 and 2.
        if(PlayerPrefs.GetInt("trocados") == 2)
        {

            if (PlayerPrefs.GetFloat("recordTrocado0") >= PlayerPrefs.GetFloat("record0"))
            {
                nomesText[0].text = "TROCADO";
                nomesText[1].text = "TROCADO";

                recordsText[0].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";
                recordsText[1].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";

                // Example: with record1 700, a recordTrocado1 of 900 goes in slot 1 as TROCADO and
                // record2 stays in slot 2. With recordTrocado1 at 500, slot 1 keeps 0700m and slot
                // 2 shows 0500m.
                if(PlayerPrefs.GetFloat("recordTrocado1") >= PlayerPrefs.GetFloat("record1"))
                {
                    nomesText[2].text = "TROCADO";
                    nomesText[3].text = "TROCADO";

                    recordsText[2].text = PlayerPrefs.GetFloat("recordTrocado1", 9999).ToString("#0000") + "m";
                    recordsText[3].text = PlayerPrefs.GetFloat("recordTrocado1", 9999).ToString("#0000") + "m";


                    nomesText[4].text = "TROCAR";
                    nomesText[5].text = "TROCAR";

                    recordsText[4].text = PlayerPrefs.GetFloat("record2", 9999).ToString("#0000") + "m";
                    recordsText[5].text = PlayerPrefs.GetFloat("record2", 9999).ToString("#0000") + "m";
                }

                else
                {
                    nomesText[2].text = "TROCAR";
                    nomesText[3].text = "TROCAR";

                    recordsText[2].text = PlayerPrefs.GetFloat("record1", 9999).ToString("#0000") + "m";
                    recordsText[3].text = PlayerPrefs.GetFloat("record1", 9999).ToString("#0000") + "m";

                    nomesText[4].text = "TROCADO";
                    nomesText[5].text = "TROCADO";

                    recordsText[4].text = PlayerPrefs.GetFloat("recordTrocado1", 9999).ToString("#0000") + "m";
                    recordsText[5].text = PlayerPrefs.GetFloat("recordTrocado1", 9999).ToString("#0000") + "m";
                }
            }

            else
            {
                nomesText[0].text = "TROCAR";
                nomesText[1].text = "TROCAR";

                recordsText[0].text = PlayerPrefs.GetFloat("record0", 9999).ToString("#0000") + "m";
                recordsText[1].text = PlayerPrefs.GetFloat("record0", 9999).ToString("#0000") + "m";

                nomesText[2].text = "TROCADO";
                nomesText[3].text = "TROCADO";

                recordsText[2].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";
                recordsText[3].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";

                nomesText[4].text = "TROCADO";
                nomesText[5].text = "TROCADO";

                recordsText[4].text = PlayerPrefs.GetFloat("recordTrocado1", 9999).ToString("#0000") + "m";
                recordsText[5].text = PlayerPrefs.GetFloat("recordTrocado1", 9999).ToString("#0000") + "m";
            }
        }

        // With all three filled, the slots show recordTrocado0 to recordTrocado2 in descending
        // order. The button and message texts switch to the restart prompt that TrocarRecord acts
        // on at this count.
        if(PlayerPrefs.GetInt("trocados") == 3)
        {
            nomesText[0].text = "TROCADO";
            nomesText[1].text = "TROCADO";

            recordsText[0].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";
            recordsText[1].text = PlayerPrefs.GetFloat("recordTrocado0", 9999).ToString("#0000") + "m";

            nomesText[2].text = "TROCADO";
            nomesText[3].text = "TROCADO";

            recordsText[2].text = PlayerPrefs.GetFloat("recordTrocado1", 9999).ToString("#0000") + "m";
            recordsText[3].text = PlayerPrefs.GetFloat("recordTrocado1", 9999).ToString("#0000") + "m";

            nomesText[4].text = "TROCADO";
            nomesText[5].text = "TROCADO";

            recordsText[4].text = PlayerPrefs.GetFloat("recordTrocado2", 9999).ToString("#0000") + "m";
            recordsText[5].text = PlayerPrefs.GetFloat("recordTrocado2", 9999).ToString("#0000") + "m";

            trocarText.text = "REINICIAR";
            trocarTextS.text = "REINICIAR";

            mensaxeText.text = "XA TES AS TÚAS 3 MARCAS PARA PARTICIPAR NO RALLY GRAN PRIX TURBOTALINA. QUERES REINICIAR PARA TENTAR MELLORALAS?";
            mensaxeTextS.text = "XA TES AS TÚAS 3 MARCAS PARA PARTICIPAR NO RALLY GRAN PRIX TURBOTALINA. QUERES REINICIAR PARA TENTAR MELLORALAS?";

            advertenciaText.text = "SE REINICIAS PERDERAS TÓDALAS TÚAS CARRILANAS E FILLOAS";
        }

        // Read without a default, so a missing puntos shows as x0000.
        puntosText.text = "x" + PlayerPrefs.GetFloat("puntos").ToString("#0000");
        puntosTextS.text = "x" + PlayerPrefs.GetFloat("puntos").ToString("#0000");
    }

    /// <summary>
    /// Copies record0 into the recordTrocado list, keeping that list sorted highest first. The
    /// count checks run from 3 down to 0, so the block that raises the count is never followed by
    /// the block for the new count in the same call. Checked upward, a single press could pass
    /// through several blocks.
    /// </summary>
    public void TrocarRecord()
    {
        if(PlayerPrefs.GetInt("trocados") == 3)
        {
            controladorGuardado.Reiniciar();
            return;
        }
        if (PlayerPrefs.GetInt("trocados") == 2)
        {
            float record0 = PlayerPrefs.GetFloat("record0", 0);
            float recordTrocado0 = PlayerPrefs.GetFloat("recordTrocado0", 0);
            float recordTrocado1 = PlayerPrefs.GetFloat("recordTrocado1", 0);

            // A new value is accepted only if record0 strictly beats recordTrocado0; otherwise
            // sonNon plays and nothing is stored.
            if(recordTrocado0 < record0)
            {
                // Shifts the list down one place: record0 1500 over stored 1200 and 900 gives
                // 1500, 1200, 900.
                PlayerPrefs.SetFloat("recordTrocado0", record0);
                PlayerPrefs.SetFloat("recordTrocado1", recordTrocado0);
                PlayerPrefs.SetFloat("recordTrocado2", recordTrocado1);

                PlayerPrefs.SetInt("trocados", 3);

                sonTrocado.Play();

                // The copied distance is also added to puntos, so 300 plus a record0 of 1500
                // becomes 1800.
                float puntosRecord = PlayerPrefs.GetFloat("record0");
                float puntosTotais = PlayerPrefs.GetFloat("puntos");
                PlayerPrefs.SetFloat("puntos", puntosTotais + puntosRecord);
            }

            else
            {
                sonNon.Play();
            }

        }

        if (PlayerPrefs.GetInt("trocados") == 1)
        {
            float record0 = PlayerPrefs.GetFloat("record0");
            float recordTrocado0 = PlayerPrefs.GetFloat("recordTrocado0");

            if (recordTrocado0 < record0)
            {
                PlayerPrefs.SetFloat("recordTrocado0", record0);
                PlayerPrefs.SetFloat("recordTrocado1", recordTrocado0);
                

                PlayerPrefs.SetInt("trocados", 2);

                sonTrocado.Play();

                float puntosRecord = PlayerPrefs.GetFloat("record0");
                float puntosTotais = PlayerPrefs.GetFloat("puntos");
                PlayerPrefs.SetFloat("puntos", puntosTotais + puntosRecord);
            }

            else
            {
                sonNon.Play();
            }
        }

        // The first copy needs no comparison; record0 is taken as it is, even when it is 0.
        if(PlayerPrefs.GetInt("trocados") == 0)
        {
            float record0 = PlayerPrefs.GetFloat("record0", 0);

            PlayerPrefs.SetFloat("recordTrocado0", record0);

            PlayerPrefs.SetInt("trocados", 1);

            sonTrocado.Play();

            float puntosRecord = PlayerPrefs.GetFloat("record0");
            float puntosTotais = PlayerPrefs.GetFloat("puntos");
            PlayerPrefs.SetFloat("puntos", puntosTotais + puntosRecord);
        }

        // Redraws at once rather than waiting for Update.
        Textos();
    }
}
