/*
 * Checks the records screen against seeded marks. Each test starts from a fresh file holding
 * records of 300, 200 and 100 and 5 points. Abrir keeps the console open, so a test can rewrite
 * PlayerPrefs between commands and Seguir carries on in the same scene.
 */
using UnityEngine;
using Xunit;
using static Axuda;

public class RecordsTests
{
    public RecordsTests()
    {
        PrefsNovas();
        PlayerPrefs.SetFloat("record0", 300);
        PlayerPrefs.SetFloat("record1", 200);
        PlayerPrefs.SetFloat("record2", 100);
        PlayerPrefs.SetFloat("puntos", 5);
    }

    [Fact]
    public void R1_trocar_as_tres_marcas_e_logo_reiniciar_todo()
    {
        // The first TrocarRecord press trades the 300 mark, giving x0305 (5 + 300 points); the
        // second press is expected to report only sonNon.
        string saida = Abrir("Records", "premer records TrocarRecord", "premer records TrocarRecord");
        Assert.Contains("son sonTrocado\ntexto recordsText0: 0300m", saida);
        Assert.Contains("texto nomesText0: TROCADO\ntexto nomesText1: TROCADO\ntexto nomesText2: TROCAR", saida);
        Assert.Contains("texto puntosText: x0305", saida);
        Assert.EndsWith("\n\nson sonNon\n\n", saida);
        PlayerPrefs.SetFloat("record0", 400);
        Seguir("premer records TrocarRecord");
        PlayerPrefs.SetFloat("record0", 500);
        saida = Seguir("premer records TrocarRecord");
        Assert.Equal(3, PlayerPrefs.GetInt("trocados"));
        // Raising record0 to 400 and then 500 allows two more trades: 3 in all, and 5 + 300 + 400
        // + 500 = 1205 points.
        Assert.Equal(1205f, PlayerPrefs.GetFloat("puntos"));
        Assert.Contains("texto recordsText4: 0300m", saida);
        Assert.Contains("texto trocarText: REINICIAR", saida);
        Assert.Contains("texto advertenciaText: SE REINICIAS PERDERAS TÓDALAS TÚAS CARRILANAS E FILLOAS", saida);
        // With three trades the button reads REINICIAR; pressing it and waiting 60 frames should
        // reload InicioVolta with trades, traded marks and points reset.
        saida = Seguir("premer records TrocarRecord", "1.2");
        Assert.DoesNotContain("sonTrocado", saida);
        Assert.Contains("escea InicioVolta", saida);
        Assert.Equal(0, PlayerPrefs.GetInt("trocados"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("recordTrocado0"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("puntos"));
    }

    [Fact]
    public void R1_a_marca_trocada_pasa_á_segunda_liña_cando_hai_un_record_mellor()
    {
        Abrir("Records", "premer records TrocarRecord");
        PlayerPrefs.SetFloat("record0", 400);
        PlayerPrefs.SetFloat("record1", 300);
        // Marks written while the scene is open should show after one more short wait.
        string saida = Seguir("0.1");
        Assert.Contains("texto recordsText0: 0400m", saida);
        Assert.Contains("texto nomesText0: TROCAR", saida);
        Assert.Contains("texto nomesText2: TROCADO\ntexto nomesText3: TROCADO", saida);
    }

    [Fact]
    public void R2_o_gardado_dunha_carreira_chega_a_Records_e_a_Tenda_noutro_programa()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetFloat("distanciaInicial", 2000);
        Xogar("Xogo", "0.1", "0.1 A", "0.1 A", "1");
        float record = PlayerPrefs.GetFloat("record0"), puntos = PlayerPrefs.GetFloat("puntos");
        Assert.InRange(record, 400f, 410f);
        PlayerPrefs.ficheiro = PlayerPrefs.ficheiro;
        string saida = Xogar("Records", "0.1");
        // "#0000" pads to four digits, so a record of 405.3 prints as 0405.
        Assert.Contains("texto recordsText0: " + record.ToString("#0000") + "m", saida);
        Assert.Contains("texto recordsText2: 0300m", saida);
        Assert.Contains("texto puntosText: x" + puntos.ToString("#0000"), saida);
        saida = Xogar("Tenda", "0.1");
        // The shop shows points as "x0" plus two digits, e.g. 7 becomes x007.
        Assert.Contains("texto puntosText: x0" + puntos.ToString("#00"), saida);
    }
}
