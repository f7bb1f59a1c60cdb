/*
 * Checks the shop by pressing public methods of the tenda object and reading texts and saved
 * preferences. Each test gets a fresh preferences file and sets its own points. Cars are browsed
 * in a ring from 0 to 8. The boosters tab, reached with CambioTenda, sells starting distance in
 * steps of 1000, shown as a fifth in metres, and a shield.
 */
using UnityEngine;
using Xunit;
using static Axuda;

public class TendaTests
{
    public TendaTests() { PrefsNovas(); }

    [Fact]
    public void T1_percorrer_as_carrilanas_dá_a_volta_de_0_a_8()
    {
        PlayerPrefs.SetFloat("puntos", 7);
        // Going back from car 0 is expected to wrap to car 8, named homer and costing 1500.
        string saida = Abrir("Tenda", "premer tenda AnteriorCarrilana");
        Assert.Contains("texto puntosText: x007", saida);
        Assert.Contains("texto nomeCarrilanaText: homer\n", saida);
        Assert.Contains("texto chascarrilloText: MMM... FILLOAS\ntexto custeText: x1500\n", saida);
        Assert.Contains("texto mercarText: MERCAR\n", saida);
        Assert.Contains("activo carrilanasObxectos8", saida);
        // Going forward from 8 returns to car 0, already bought and chosen.
        saida = Seguir("premer tenda SeguinteCarrilana");
        Assert.Contains("texto nomeCarrilanaText: básica\n", saida);
        Assert.Contains("texto mercarText: MERCADO\n", saida);
        Assert.Contains("texto escollerText: ESCOLLIDA\n", saida);
        Assert.Contains("inactivo disclaimer", saida);
    }

    [Fact]
    public void T2_mercar_a_seguinte_con_puntos_escollela_e_a_carreira_seguinte_usaa()
    {
        PlayerPrefs.SetFloat("puntos", 60);
        // With 60 points, buying car 1 leaves x010, so it costs 50.
        string saida = Xogar("Tenda", "premer tenda SeguinteCarrilana", "premer tenda Mercar", "premer tenda SeleccionarCarrilana");
        Assert.Contains("son mercadoSon\ntexto puntosText: x010\n", saida);
        Assert.Contains("texto escollerText: ESCOLLIDA", saida);
        Assert.EndsWith("gardado carrilana = 1\ngardado carrilanas = 1\ngardado distanciaReinicio = 0\ngardado escudo = 0\ngardado puntos = 10\ngardado tipoMusica = 0\n", saida);
        Abrir("Xogo");
        // A later race on the same file uses the chosen car, whose object name starts with
        // clasicos.
        Assert.StartsWith("clasicos", Personaxe().name);
    }

    [Fact]
    public void T2_as_negativas_de_mercar()
    {
        PlayerPrefs.SetFloat("puntos", 120);
        // Four refusals with 120 points: car 0 is already owned, car 2 needs car 1 first, car 3
        // costs too much, and car 3 cannot be chosen unbought; none of them changes a saved value.
        string saida = Abrir("Tenda", "premer tenda Mercar", "premer tenda SeguinteCarrilana", "premer tenda SeguinteCarrilana", "premer tenda Mercar");
        Assert.Contains("texto mercarText: QUE XA O TES, OH\n", saida);
        Assert.Contains("son nonMercadoSon\ntexto mercarText: TES QUE MERCAR OUTRAS ANTES\n", saida);
        saida = Seguir("premer tenda SeguinteCarrilana", "premer tenda Mercar", "premer tenda SeleccionarCarrilana");
        Assert.Contains("son nonMercadoSon\ntexto mercarText: NON TE CHEGAN OS CUARTOS\n", saida);
        Assert.Contains("texto escollerText: TELA QUE MERCAR", saida);
        Assert.Equal(0, PlayerPrefs.GetInt("carrilanas"));
        Assert.Equal(120f, PlayerPrefs.GetFloat("puntos"));
        Assert.Equal(0, PlayerPrefs.GetInt("carrilana"));
    }

    [Theory]
    [InlineData("premer tenda ObxectoSeleccionado reforzo")]
    [InlineData("premer tenda MaisMetros")]
    public void T2_mercar_unha_carrilana_non_merca_o_reforzo_escollido_antes(string escollido)
    {
        PlayerPrefs.SetFloat("puntos", 200);
        // Whether the shield was picked or metres raised on the boosters tab, Mercar after
        // returning to cars buys only car 1: 200 − 50 = 150, with no booster.
        Xogar("Tenda", "premer tenda CambioTenda", escollido, "premer tenda CambioTenda", "premer tenda SeguinteCarrilana", "premer tenda Mercar");
        Assert.Equal(1, PlayerPrefs.GetInt("carrilanas"));
        Assert.Equal(150f, PlayerPrefs.GetFloat("puntos"));
        Assert.Equal(0, PlayerPrefs.GetInt("escudo"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("distanciaInicial"));
    }

    [Fact]
    public void T3_mercar_reforzos_cobra_o_escollido_e_nada_sen_el()
    {
        PlayerPrefs.SetFloat("puntos", 400);
        PlayerPrefs.SetFloat("distanciaInicial", 1000);
        // Mercar on the boosters tab with nothing picked is expected to sell nothing.
        string saida = Abrir("Tenda", "premer tenda CambioTenda", "premer tenda Mercar");
        Assert.DoesNotContain("MERCADO", saida);
        // One MaisMetros reaches 1000, the distance already saved, so the purchase is refused and
        // no points are charged.
        saida = Seguir("premer tenda MaisMetros", "premer tenda Mercar");
        Assert.Contains("texto mercarTextReforzo: QUE XA O TES, OH", saida);
        Assert.Equal(400f, PlayerPrefs.GetFloat("puntos"));
        // Mercar on the cars tab buys nothing, as car 0 is owned; back on boosters, 2000 is bought
        // for 200.
        Seguir("premer tenda MaisMetros", "premer tenda CambioTenda", "premer tenda Mercar", "premer tenda CambioTenda", "premer tenda Mercar");
        Assert.Equal(2000f, PlayerPrefs.GetFloat("distanciaInicial"));
        Assert.Equal(200f, PlayerPrefs.GetFloat("puntos"));
    }

    [Fact]
    public void T3_mercar_metros_e_escudo_e_a_carreira_seguinte_comeza_con_eles()
    {
        PlayerPrefs.SetFloat("puntos", 350);
        // From 350 points, 2000 distance (400m) costs 200 and the shield 100, leaving 50. The
        // third Mercar is refused, with the shield already owned and too few points.
        string saida = Xogar("Tenda", "premer tenda CambioTenda", "premer tenda MaisMetros", "premer tenda MaisMetros", "premer tenda Mercar",
            "premer tenda ObxectoSeleccionado reforzo", "premer tenda Mercar", "premer tenda Mercar");
        Assert.Contains("inactivo carrilanasUI\n", saida);
        Assert.Contains("activo reforzoUI\n", saida);
        Assert.Contains("texto custeTextReforzo: x200\ntexto custeTextSReforzo: x200\ntexto metrosMostradosText: 400m", saida);
        Assert.Contains("texto metrosChascText: AHÍ VEÑEN OS VENTOLÍNS", saida);
        Assert.Contains("texto custeTextReforzo: x100", saida);
        Assert.Contains("texto mercarTextReforzo: NON TES CUARTOS, PERO XA TES UN CACHIBACHE DESTES", saida);
        Assert.Contains("gardado distanciaInicial = 2000\n", saida);
        Assert.Contains("gardado escudo = 1\n", saida);
        Assert.Contains("gardado puntos = 50\n", saida);
        // The next race starts at 400m, and the saved shield shows as a second life.
        saida = Abrir("Xogo", "0.1");
        Assert.Contains("texto metrosIniciaisText: 400m", saida);
        Assert.Equal(2, Personaxe().vida);
    }

    [Fact]
    public void T3_metros_entre_0_e_5000_e_as_súas_negativas()
    {
        PlayerPrefs.SetFloat("puntos", 150);
        PlayerPrefs.SetFloat("distanciaInicial", 2000);
        // Starting from the saved 2000, one step down and one up returns to the owned amount,
        // shown as MERCADO, and buying it again is refused.
        string saida = Abrir("Tenda", "premer tenda CambioTenda", "premer tenda MenosMetros", "premer tenda MaisMetros", "premer tenda Mercar");
        Assert.Contains("texto metrosChascText: RECÓRTALLE UNS METROS, VEÑA", saida);
        Assert.Contains("texto mercarTextReforzo: MERCADO", saida);
        Assert.EndsWith("son nonMercadoSon\ntexto mercarTextReforzo: QUE XA O TES, OH\ntexto mercarTextSReforzo: QUE XA O TES, OH\n\n", saida);
        // Five more presses would pass 5000 but stop there, shown as 1000m; with 150 points the
        // purchase is refused.
        saida = Seguir("premer tenda MaisMetros", "premer tenda MaisMetros", "premer tenda MaisMetros", "premer tenda MaisMetros", "premer tenda MaisMetros", "premer tenda Mercar");
        Assert.Contains("texto metrosMostradosText: 1000m\ntexto metrosMostradosTextS: 1000m\ntexto metrosChascText: HOT WHEELS, VELOCIDADE A TOPE", saida);
        Assert.Equal(5000, Comp<Tenda>("tenda").metrosMostrados);
        Assert.EndsWith("texto mercarTextReforzo: NON TE CHEGAN OS CUARTOS\ntexto mercarTextSReforzo: NON TE CHEGAN OS CUARTOS\n\n", saida);
        // Three steps down reach the owned 2000 again, which draws the already-owned refusal, and
        // nothing saved changes.
        saida = Seguir("premer tenda MenosMetros", "premer tenda MenosMetros", "premer tenda MenosMetros", "premer tenda Mercar");
        Assert.Contains("texto mercarTextReforzo: NON TES CUARTOS, PERO XA TES ESES METROS NA CONTA", saida);
        Assert.Equal(2000f, PlayerPrefs.GetFloat("distanciaInicial"));
        Assert.Equal(150f, PlayerPrefs.GetFloat("puntos"));
    }
}
