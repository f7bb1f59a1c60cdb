/*
 * Checks the race scene: the start screen, distance, speed and points, lanes and moves, pickups
 * and combos, crashes, the end of a race, and the music. Every test starts from a fresh
 * preferences file and seeds Random with 7, so spawns repeat from run to run. Most tests set
 * controisInicio to 1 so the race starts without waiting for Return. They then act on the open
 * scene between commands; objects switched on with SetActive, or fields set directly, show up as
 * changes in the next command's report.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Axuda;

public class XogoTests
{
    public XogoTests() { PrefsNovas(); Random.InitState(7); }

    /// <summary>
    /// Opens the race and keeps the console open for Seguir.
    /// </summary>
    static string Correr(params string[] ordes) => Abrir("Xogo", ordes);

    [Fact]
    public void X1_amosa_a_carrilana_gardada_cos_reforzos_e_espera_polo_Return()
    {
        PlayerPrefs.SetInt("carrilana", 4);
        PlayerPrefs.SetFloat("distanciaInicial", 1000);
        PlayerPrefs.SetFloat("distanciaReinicio", 500);
        PlayerPrefs.SetInt("guitarra", 1);
        PlayerPrefs.SetInt("escudo", 1);
        string saida = Correr("1");
        ControladorPersonaxeUn personaxe = Personaxe();
        Assert.StartsWith("vinhos", personaxe.name);
        // 300m fits (1000 + 500) / 5, the initial plus the restart distance.
        Assert.Contains("activo canvasControis\ntexto metrosIniciaisText: 300m", saida);
        Assert.DoesNotContain("canvasControis: Fora", saida);
        Assert.True(personaxe.guitarra);
        // The saved shield gives two lives, and the guitar preference is used up at the start.
        Assert.Equal(2, personaxe.vida);
        Assert.Equal(Construtor.branco, Comp<UnityEngine.UI.Image>("reforzoInicioImaxe4").color);
        Assert.Equal(0, PlayerPrefs.GetInt("guitarra"));
        // Return should start the race and send the controls screen out.
        saida = Seguir("0.1 Return");
        Assert.Contains("animación canvasControis: Fora", saida);
        Assert.True(Comp<ControladorXogo>("controladorXogo").inicioXogo);
    }

    [Fact]
    public void X1_sen_controis_ao_comezo_a_carreira_empeza_xa()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        // With controisInicio set, the controls screen leaves without ever being reported active.
        string saida = Correr("0.1");
        Assert.Contains("animación canvasControis: Fora", saida);
        Assert.DoesNotContain("activo canvasControis", saida);
    }

    [Fact]
    public void X2_a_distancia_os_metros_e_os_puntos_medran_coa_velocidade_da_estrada()
    {
        // "0.1 Return" and "20" run 1005 frames, which should cover 580 to 600 units of distance.
        string saida = Correr("0.1 Return", "20");
        ControladorXogo xogo = Comp<ControladorXogo>("controladorXogo");
        ControladorEstrada estrada = Comp<ControladorEstrada>("controladorEstrada");
        Assert.InRange(xogo.distanciaPercorrida, 580f, 600f);
        // Road speed grows with distance: for 590, 1 + 590 / 2000 × 0.4 = 1.118.
        Assert.Equal(1 + xogo.distanciaPercorrida / 2000 * 0.4f, estrada.velocidadeAnimacion, 2);
        Assert.Equal(estrada.velocidadeAnimacion, Comp<Animation>("animacionsEstrada0")["estradaParallax"].speed);
        Assert.Contains("texto metrosText: " + (xogo.distanciaPercorrida / 5).ToString("#000") + "m", saida);
        // Metres are distance / 5 and points distance / 50, both rounded by the format: 590 shows
        // 118m and 012.
        Assert.Contains("texto puntosText: 0" + (xogo.distanciaPercorrida / 50).ToString("#00"), saida);
        Assert.Matches("activo obstaculosChan|activo pickupsPuntos", saida);
        string obstaculo = Activo("obstaculosChan");
        // Obstacle animations are expected to run at the road's speed.
        Assert.Equal(estrada.velocidadeAnimacion, Comp<Animation>(obstaculo)[obstaculo + "Anim"].speed, 2);
        // Touching the end of the road should only switch the obstacle off.
        Assert.Equal("inactivo " + obstaculo + "\n\n", Seguir("tocar finalEstrada " + obstaculo));
    }

    [Fact]
    public void X2_entre_8000_e_10000_tamén_saen_obstaculos_extra()
    {
        Correr("1.2");
        ControladorEstrada estrada = Comp<ControladorEstrada>("controladorEstrada");
        // Speed pickups are switched off and the road set to 9000 before a fresh spawn; 1.1 s
        // later an obstacle, trunk or jump pickup should be active.
        foreach (GameObject o in Motor.obxectos.Where(o => o.GetComponent<VelocidadePickup>() != null)) { o.SetActive(false); }
        estrada.distanciaPercorrida = 9000;
        estrada.SpawnFilloas(0);
        Seguir("1.1");
        Assert.Contains(Motor.obxectos, o => (o.name.StartsWith("obstaculosChan") || o.name == "tronco" || o.name.StartsWith("pickupsSalto")) && o.activeSelf);
    }

    [Fact]
    public void X2_a_guitarra_ou_o_ventolin_que_toca_o_trigo_volve_ao_comezo()
    {
        Correr("0.1");
        Obx("pickupsMuni0").SetActive(true);
        Obx("obstaculosChan0").SetActive(true);
        // A guitar pickup that touches a wheat obstacle is expected to be switched off.
        Assert.Contains("inactivo pickupsMuni0", Seguir("0.1", "tocar pickupsMuni0 obstaculosChan0"));
    }

    [Fact]
    public void X2_a_velocidade_da_estrada_tope_en_2_5()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetFloat("distanciaInicial", 8000);
        Correr("0.2");
        // From 8000 the formula would give 1 + 8000 / 2000 × 0.4 = 2.6, so 2.5 shows the cap.
        Assert.Equal(2.5f, Comp<ControladorEstrada>("controladorEstrada").velocidadeAnimacion);
    }

    [Fact]
    public void X3_carrís_agacharse_saltar_e_lanzar_a_guitarra()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetFloat("distanciaInicial", 2000);
        PlayerPrefs.SetInt("guitarra", 1);
        string carrilana = null;
        string saida = Correr("0.1");
        carrilana = Personaxe().name;
        string ventolin = Activo("pickupsSalto");
        // Right, left twice, a 0.5 s crouch, a jump charge picked up, a jump, a throw, then 0.8 s
        // for the thrown guitar to go.
        saida = Seguir("0.1", "0.1 D", "0.1 A", "0.1 A", "0.5 S", "tocar " + carrilana + " " + ventolin, "0.1 Space", "0.1 C", "0.8");
        Assert.Contains("posición " + carrilana + ": (0.00, -2.00, 0.00)", saida);
        Assert.Contains("posición " + carrilana + ": (0.00, 2.00, 0.00)", saida);
        Assert.Contains("animación " + carrilana + ": Salto", saida);
        Assert.Contains("activo GuitarraObx(Clone)", saida);
        Assert.Contains("\n\ninactivo GuitarraObx(Clone)\n", saida);
        Assert.Equal(0, Personaxe().ventolins);
        // Time scale is expected back at 1 once the crouch is over.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void X3_agachado_o_tempo_vai_a_0_93()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        Correr("0.5 S");
        // A held crouch should slow time to 0.93 and raise the crouch camera to 30.
        Assert.Equal(0.93f, Time.timeScale);
        Assert.Equal(30, Comp<Cinemachine.CinemachineVirtualCamera>("camaraAgachado").Priority);
    }

    [Theory]
    [InlineData("0.1 A", "0.1 A")]
    [InlineData("0.1 D", "0.1 D")]
    public void X3_saír_pola_beira_da_estrada_é_cuneta(string primeira, string segunda)
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        // Two steps toward the same side leave the road; either death message may appear.
        string saida = Correr("1", primeira, segunda, "1");
        Assert.Matches("texto morteText: Seica (acabaches de lado|fuches parar á cuneta)", saida);
        Assert.Contains("activo cunetaMorte", saida);
    }

    [Fact]
    public void X4_filloa_guitarra_ventolins_e_otomano_dan_os_seus_puntos()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        Correr("0.1");
        string carrilana = Personaxe().name;
        // pickupsSalto0 is listed twice, and switching it on again changes nothing.
        foreach (string o in new[] { "pickupsPuntos0", "pickupsMuni0", "pickupsMuni1", "pickupsSalto0", "pickupsSalto1", "pickupsSalto2", "pickupsSalto0", "pickupsOtomano0" })
        {
            Obx(o).SetActive(true);
        }
        string saida = Seguir("0.1", "tocar " + carrilana + " pickupsPuntos0/filloa0", "tocar " + carrilana + " pickupsMuni0", "tocar " + carrilana + " pickupsMuni1",
            "tocar " + carrilana + " pickupsSalto0", "tocar " + carrilana + " pickupsSalto1", "tocar " + carrilana + " pickupsSalto2",
            "0.1", "tocar " + carrilana + " pickupsOtomano0", "0.1");
        ControladorXogo xogo = Comp<ControladorXogo>("controladorXogo");
        // 1 + 5 + 10 + 3 × 3 + 50 = 75, the +75 below; the filloa is found by its full name
        // pickupsPuntos0/filloa0.
        Assert.Equal(1 + 5 + 10 + 3 * 3 + 50, xogo.puntosPickups);
        Assert.Contains("texto numeroVentolins: 3/3", saida);
        Assert.Contains("activo controlGuitarra", saida);
        Assert.Contains("activo controlSalto", saida);
        Assert.Contains("activo controlOtomano", saida);
        Assert.Contains("activo filtroInvincible", saida);
        Assert.Contains("son musicaBit1", saida);
        Assert.Contains("texto puntosOperacionText: +75", saida);
        Assert.Contains("texto multiplicadorText: x5", saida);
    }

    [Theory]
    [InlineData(3, "", 3)]
    [InlineData(5, "x1'5", 5 + 2.5f)]
    [InlineData(10, "x2", 20)]
    [InlineData(50, "x5", 50 + 200)]
    public void X4_o_combo_paga_o_seu_multiplicador_aos_3_s(float puntos, string multiplicador, float total)
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        Correr("0.1");
        ControladorXogo xogo = Comp<ControladorXogo>("controladorXogo");
        // Points are added directly; the multiplier text shows at once and is paid only when the
        // combo closes.
        xogo.PuntosMais(puntos);
        Assert.Equal(multiplicador, Comp<UnityEngine.UI.Text>("multiplicadorText").text);
        // After 2.9 s (145 frames) nothing is paid yet; 0.2 s more passes the 3 s mark.
        Seguir("2.9");
        Assert.Equal(puntos, xogo.puntosPickups);
        Seguir("0.2");
        // Totals: 3 with no multiplier, 5 × 1.5 = 7.5, 10 × 2 = 20, 50 × 5 = 250.
        Assert.Equal(total, xogo.puntosPickups);
    }

    [Fact]
    public void X5_o_escudo_aguanta_un_golpe_e_o_seguinte_remata_a_carreira()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetInt("escudo", 1);
        string saida = Correr("0.1");
        string carrilana = Personaxe().name, trigo = "obstaculosChan0";
        Obx(trigo).SetActive(true);
        saida = Seguir("0.1", "tocar " + carrilana + " " + trigo);
        // The first hit should only remove the shield sprite and spend the saved shield.
        Assert.Contains("inactivo " + carrilana + "/spriteReforzadaObx", saida);
        Assert.Equal(0, PlayerPrefs.GetInt("escudo"));
        Assert.False(Comp<ControladorXogo>("controladorXogo").finalXogo);
        Obx("obstaculosAereo0").SetActive(true);
        saida = Seguir("0.1", "tocar " + carrilana + " obstaculosAereo0", "1");
        Assert.Contains("activo obsAereoMorte", saida);
        // The second hit ends the race, with either of the two aerial-obstacle messages.
        Assert.Matches("texto morteText: Seica (vos tirou a gaivota|tivestedes que tervos agachado)", saida);
        Assert.Equal(-6f, Comp<ControladorXogo>("controladorXogo").puntosPickups);
    }

    [Fact]
    public void X5_invencible_os_obstaculos_dan_3_e_volven_ao_comezo()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        Correr("0.1");
        string carrilana = Personaxe().name, trigo = "obstaculosChan0";
        Obx(trigo).SetActive(true);
        // Invincibility is given by calling BoostOtomano directly.
        Personaxe().BoostOtomano();
        string saida = Seguir("0.1", "tocar " + carrilana + " " + trigo, "0.1");
        Assert.Contains("inactivo " + trigo, saida);
        Assert.False(Comp<ControladorXogo>("controladorXogo").finalXogo);
        // 53 is expected, 3 of them for the obstacle hit while invincible.
        Assert.Equal(53f, Comp<ControladorXogo>("controladorXogo").puntosPickups);
    }

    [Fact]
    public void X5_a_guitarra_lanzada_rompe_o_trigo_por_5()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetInt("guitarra", 1);
        Correr("0.1");
        string trigo = "obstaculosChan0";
        Obx(trigo).SetActive(true);
        // C throws the guitar, and the clone touching the wheat should break it.
        string saida = Seguir("0.1 C", "tocar GuitarraObx(Clone) " + trigo);
        Assert.Contains("son palla\nanimación ImpactoTrigoGuitarra: Efecto", saida);
        Assert.Contains("inactivo " + trigo, saida);
        Assert.Equal(10f, Comp<ControladorXogo>("controladorXogo").puntosPickups);
    }

    [Theory]
    [InlineData(1, "obstaculosChan1")]
    [InlineData(2, "obstaculosChan2")]
    public void X5_trigo_nos_tres_carrís_o_chivato_quita_un_polo_carril_do_xogador(int carril, string quitado)
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        Correr("0.1");
        // Without the A press, the wheat expected to go is obstaculosChan2; after it,
        // obstaculosChan1.
        if (carril == 1) { Seguir("0.1 A"); }
        foreach (string t in new[] { "obstaculosChan0", "obstaculosChan1", "obstaculosChan2" }) { Obx(t).SetActive(true); }
        // The probe touching the other two lanes should clear the wheat in the player's lane,
        // leaving 2 of 3.
        string saida = Seguir("tocar chivatoTrigo0 chivatoTrigo1", "tocar chivatoTrigo0 chivatoTrigo2", "0.1");
        Assert.Contains("inactivo " + quitado, saida);
        Assert.Equal(2, Motor.obxectos.Count(o => o.name.StartsWith("obstaculosChan") && o.activeSelf));
    }

    [Fact]
    public void X5_con_guitarra_o_chivato_deixa_os_tres_trigos()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetInt("guitarra", 1);
        Correr("0.1");
        foreach (string t in new[] { "obstaculosChan0", "obstaculosChan1", "obstaculosChan2" }) { Obx(t).SetActive(true); }
        // While a guitar is held, all three are expected to stay.
        Seguir("tocar chivatoTrigo0 chivatoTrigo1", "tocar chivatoTrigo0 chivatoTrigo2", "0.1");
        Assert.Equal(3, Motor.obxectos.Count(o => o.name.StartsWith("obstaculosChan") && o.activeSelf));
    }

    [Fact]
    public void X6_fin_da_carreira_records_puntos_e_reinicio_desde_a_metade()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetFloat("record0", 100);
        PlayerPrefs.SetFloat("record1", 20);
        PlayerPrefs.SetFloat("record2", 10);
        PlayerPrefs.SetFloat("puntos", 7);
        PlayerPrefs.SetFloat("distanciaInicial", 250);
        // A start at 250 and two steps right end the race within the run, and 3 s more shows the
        // final screen.
        string saida = Correr("0.1", "0.1 D", "0.1 D", "0.4", "0.2", "3");
        float metros = Comp<ControladorInterfaz>("controladorInterfaz").distanciaPercorrida;
        // "#0000" then Substring(2) keeps the last two digits, e.g. 87.4 gives 0087, then 87, then
        // 0087 metres; the run is expected to stay under 100.
        Assert.Contains("texto resultadoText: PUNTUACIÓN FINAL:\\n00" + metros.ToString("#0000").Substring(2) + " metros - 005 puntos", saida);
        Assert.Contains("\n\nactivo canvasFinal\n", saida);
        Assert.Equal(Comp<ControladorXogo>("controladorXogo").distanciaPercorrida / 2, PlayerPrefs.GetFloat("distanciaReinicio"));
        Assert.Contains("texto reiniciarText: REINICIAR DENDE " + (metros / 2).ToString("#0000") + "m", saida);
        Assert.Contains("activo moedasRecord1", saida);
        // The new mark should slot between 100 and 20, pushing 10 out.
        Assert.Equal(new[] { 100f, metros, 20f }, new[] { PlayerPrefs.GetFloat("record0"), PlayerPrefs.GetFloat("record1"), PlayerPrefs.GetFloat("record2") });
        // Race points are added to the 7 already saved, and the restart distance is half the
        // distance run.
        Assert.Equal(7 + Comp<ControladorXogo>("controladorXogo").puntos, PlayerPrefs.GetFloat("puntos"));
        Assert.Equal(0f, Comp<ControladorEstrada>("controladorEstrada").velocidadeAnimacion);
        // Holding R for 1.5 s should reload the race, which starts at the saved restart distance /
        // 5.
        saida = Seguir("1.5 R");
        Assert.Contains("escea Xogo", saida);
        Assert.Contains("escea Xogo\n", saida);
        Assert.Contains("texto metrosIniciaisText: " + (PlayerPrefs.GetFloat("distanciaReinicio") / 5).ToString("#000") + "m", saida);
    }

    [Fact]
    public void X6_o_reinicio_non_pasa_de_5000()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetFloat("distanciaInicial", 16000);
        string saida = Correr("0.1", "0.1 A", "0.1 A", "1");
        // Half of a race past 16000 exceeds 8000 and is capped at 5000, shown as 1000m.
        Assert.Contains("texto reiniciarText: REINICIAR DENDE 1000m", saida);
        Assert.Equal(5000f, PlayerPrefs.GetFloat("distanciaReinicio"));
    }

    [Fact]
    public void Premer_sen_número_ou_cun_que_non_o_é_cóntao_e_segue()
    {
        // A bare press passes the empty argument, which fails to convert, as does "dous"; only "2"
        // reaches PuntosMais.
        string saida = Xogar("Xogo", "premer controladorXogo PuntosMais", "premer controladorXogo PuntosMais dous", "premer controladorXogo PuntosMais 2");
        // The empty argument prints as "non hai " with a trailing space.
        Assert.Contains("\nnon hai \n", saida);
        Assert.Contains("\n\nnon hai dous\n\n", saida);
        Assert.Equal(2f, Comp<ControladorXogo>("controladorXogo").puntosPickups);
    }

    [Fact]
    public void X7_o_volume_da_musica_baixa_e_volve_co_seu_tempo()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        Correr("0.1");
        ControladorSon son = Comp<ControladorSon>("controladorSon");
        // With a 0.5 s fade time, one second is enough for each fade to finish, and the music
        // should end at volume 0.73.
        son.tempoVolume = 0.5f;
        son.BaixarVolume();
        Seguir("1");
        Assert.False(son.baixarVolume);
        son.tempoVolume = 0.5f;
        son.SubirVolume();
        Seguir("1");
        Assert.False(son.subirVolume);
        Assert.Equal(0.73f, Comp<AudioSource>("musicaBit0").volume);
    }

    [Fact]
    public void X7_musica_comentarista_escenario_e_marcas_dos_records()
    {
        PlayerPrefs.SetInt("controisInicio", 1);
        PlayerPrefs.SetFloat("record0", 100);
        PlayerPrefs.SetFloat("distanciaInicial", 3400);
        string saida = Correr("30");
        ControladorEstrada estrada = Comp<ControladorEstrada>("controladorEstrada");
        // Music pitch is expected at 1.05 plus a twentieth of road speed above 1, e.g. 1.1 at
        // speed 2.
        Assert.Equal(1f + ((estrada.velocidadeAnimacion - 1f) / 20) + 0.05f, Comp<AudioSource>("musicaBit0").pitch, 3);
        Assert.Matches("animación comentaristaAnim: Dentro\nson dialogoAleatorio", saida);
        Assert.Matches("activo (vallas|separadores|arbores)", saida);
        // With record0 at 100, its marker is expected to show during the 30 s run.
        Assert.Contains("activo marcasRecords0", saida);
    }
}
