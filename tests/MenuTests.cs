/*
 * Checks the menu scene through the console as a player would, comparing printed reports and the
 * components left in the world after each run. The constructor, run anew for each test, points
 * PlayerPrefs at a fresh temporary file, and each Xogar call loads the scene again. Expected texts
 * lean on the report layout: event lines come first and changes after. An empty line closes each
 * command's report, so "\n\n\n" marks a command with nothing to report. The "gardado" lines for
 * saved preferences come at the very end.
 */
using UnityEngine;
using Xunit;
using static Axuda;

public class MenuTests
{
    public MenuTests() { PrefsNovas(); }

    [Fact]
    public void M1_W_acelera_cara_adiante_e_A_xira()
    {
        // "1 W" holds W for 50 frames; the car's world position is expected at (0, 4.68, 0).
        string saida = Xogar("InicioVolta", "1 W");
        Assert.Contains("posición carrilanaMenu: (0.00, 4.68, 0.00)", saida);
        // The finished run's objects stay in Motor.obxectos, so Comp reads the car as the run left
        // it.
        Assert.True(Comp<Animator>("carrilanaMenu").GetFloat("Velocidade") > 0.9f);
        Assert.True(Comp<AudioSource>("carrilanaSon").volume > 0.15f);
        // A second run reloads the scene and holds W and A together, expecting the car to end left
        // of x = -1.
        Xogar("InicioVolta", "1 W A");
        Assert.True(Obx("carrilanaMenu").transform.position.x < -1f);
    }

    [Fact]
    public void M1_velocidade_maxima_mantida_marcha_atras_a_metade_e_freo_sen_acelerador()
    {
        // 150 frames of W should settle the speed between 6 and 6.3; 150 frames of S should give
        // between -3.3 and -3, half that in reverse.
        Xogar("InicioVolta", "3 W");
        CarrilanaMenu carrilana = Comp<CarrilanaMenu>("carrilanaMenu");
        Assert.InRange(carrilana.comparacionVelocidade, 6f, 6.3f);
        Xogar("InicioVolta", "3 S");
        Assert.InRange(Comp<CarrilanaMenu>("carrilanaMenu").comparacionVelocidade, -3.3f, -3f);
        // "1" runs 50 frames with no key held, after which the speed is expected below 3.
        Xogar("InicioVolta", "1 W", "1");
        Assert.True(Comp<CarrilanaMenu>("carrilanaMenu").comparacionVelocidade < 3f);
    }

    [Fact]
    public void M2_guitarra_gardada_ventolin_salta_unha_vez()
    {
        // Two touches, then two 5-frame Space presses; the regex count expects a single jump
        // animation line, and the final dump shows the guitar saved.
        string saida = Xogar("InicioVolta", "tocar carrilanaMenu guitarra", "tocar carrilanaMenu ventolin", "0.1 Space", "0.1 Space");
        Assert.Contains("gardado guitarra = 1", saida);
        // Both lines come in one report: the pickup goes inactive and guitarraObx turns active.
        Assert.Contains("inactivo guitarra\nactivo guitarraObx", saida);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(saida, "animación animObx: Salto"));
    }

    [Fact]
    public void M2_otomano_so_cae_por_riba_da_metade_da_velocidade_e_da_invencibilidade()
    {
        // A touch with the car standing still is expected to cause no fall.
        string saida = Xogar("InicioVolta", "tocar carrilanaMenu otomano");
        Assert.DoesNotContain("Caida", saida);
        // "20.1" is 1005 frames after the collision, long enough for invincibility to end and the
        // otomano to leave.
        saida = Xogar("InicioVolta", "1 W", "tocar carrilanaMenu otomano", "tocar carrilanaMenu otomano", "chocar carrilanaMenu obstaculoAereo", "20.1");
        Assert.Contains("animación otomano: Caida", saida);
        Assert.Contains("son musicaInivincible\nanimación otomano: Fora", saida);
        Assert.Contains("son destruirSon", saida);
        Assert.Contains("inactivo obstaculoAereo", saida);
        // The last command's report ends the output, ahead of the saved preferences.
        Assert.EndsWith("inactivo otomanoObx\n\ngardado distanciaReinicio = 0\ngardado tipoMusica = 0\n", saida);
        // A third touch after invincibility has ended is expected to make the car invincible
        // again.
        Xogar("InicioVolta", "1 W", "tocar carrilanaMenu otomano", "tocar carrilanaMenu otomano", "20.1", "tocar carrilanaMenu otomano", "1");
        Assert.True(Comp<CaralladasCarrilanaMenu>("carrilanaMenu").invincible);
    }

    [Fact]
    public void M2_sen_invencibilidade_o_choque_non_destrue()
    {
        // Without invincibility the obstacle plays its exit animation and the crash sound, but
        // stays active.
        string saida = Xogar("InicioVolta", "1 W", "chocar carrilanaMenu obstaculoChan", "1");
        Assert.Contains("animación obstaculoChan: Fora\nson choqueSon", saida);
        Assert.DoesNotContain("inactivo obstaculoChan", saida);
    }

    [Fact]
    public void M3_boton_tipo_0_carga_a_sua_escea_tras_1_15_s()
    {
        // "1.1" runs 55 frames and "0.1" five more, 1.2 s in all, straddling the 1.15 s delay.
        string saida = Xogar("InicioVolta", "tocar carrilanaMenu botonRecords", "1.1", "0.1");
        // The "\n\n\n" shows the 1.1 s report empty: the scene is not expected to load by then.
        Assert.Contains("animación botonRecords: Pulsado\nanimación transicions: Fora\nson botonSon\n\n\n", saida);
        // The scene change lands in the 0.1 s report, and only as its event line, since the load
        // retakes the snapshot.
        Assert.Contains("son botonSon\n\n\nescea Records\n", saida);
    }

    [Fact]
    public void M3_boton_tipo_2_pon_o_tema_orixinal_e_volve_a_musica_do_menu()
    {
        // 29 s is 1450 frames; an empty report for it and the menu music within the next 55 frames
        // place the theme's end between 29 and 30.1 s.
        string saida = Xogar("InicioVolta", "tocar carrilanaMenu botonMusica", "29", "1.1");
        Assert.EndsWith("son temaOrixinal\nson botonSon\n\n\nson musicaMenu\n\ngardado distanciaReinicio = 0\ngardado tipoMusica = 0\n", saida);
    }

    [Fact]
    public void M4_panel_de_controis_Return_garda_controisInicio_e_Escape_sae()
    {
        // "deixar" leaves the button, so the second Return should toggle the text.
        string saida = Xogar("InicioVolta", "tocar carrilanaMenu botonControis", "0.1 Return", "deixar carrilanaMenu botonControis", "0.1 Return", "0.1 Escape", "1");
        Assert.Contains("activo controis\ntexto textoControis: CONTROIS\\nÓ COMEZO", saida);
        Assert.Contains("texto textoControis: SEN CONTROIS\\nÓ COMEZO", saida);
        Assert.Contains("inactivo controis", saida);
        // Escape's report is expected to be the last, so the trailing "1" runs nothing once the
        // game has quit.
        Assert.EndsWith("saír\n\ngardado controisInicio = 1\ngardado distanciaReinicio = 0\ngardado tipoMusica = 0\n", saida);
        // Cursor state is static and is read after the run.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void M5_dous_xogadores_na_zona_Return_I_L_e_X()
    {
        string saida = Xogar("InicioVolta", "tocar carrilanaMenu spriteZona", "0.1 Return", "1 I L");
        Assert.Contains("activo segundaCarrilana", saida);
        Assert.Contains("inactivo spriteZona\nactivo controladorCamX1", saida);
        Assert.InRange(Comp<AudioSource>("musicaMenu").pitch, 1.033f, 1.04f);
        saida = Xogar("InicioVolta", "tocar carrilanaMenu spriteZona", "0.1 Return", "1 I L", "0.1 X");
        // X is expected to end two-player mode: the second car hides and returns to (2.80, 3.22,
        // 0), and the single-player camera comes back.
        Assert.EndsWith("inactivo segundaCarrilana\nposición segundaCarrilana: (2.80, 3.22, 0.00)\ninactivo controladorCamX1\ninactivo controladorCamX2\nactivo controladroCam1X\n\n"
            + "gardado distanciaReinicio = 0\ngardado tipoMusica = 0\n", saida);
        // Pressing X straight after Return and waiting 0.3 s should leave the close-up camera at
        // priority 1.
        Xogar("InicioVolta", "tocar carrilanaMenu spriteZona", "0.1 Return", "0.1 X", "0.3");
        Assert.Equal(1, Comp<Cinemachine.CinemachineVirtualCamera>("camaraAchegamento").Priority);
    }

    [Fact]
    public void M5_saír_da_zona_sen_xogar_agocha_a_segunda_carrilana()
    {
        // Reports in order: the touch shows the second car, 2 s brings its sound, the leave
        // reports nothing, and within 1.1 s the second car hides.
        string saida = Xogar("InicioVolta", "tocar carrilanaMenu spriteZona", "2", "deixar carrilanaMenu spriteZona", "1.1");
        Assert.StartsWith("son musicaMenu\nson carrilanaSon\nactivo segundaCarrilana\n\nson carrilanaSonDous\n\n\ninactivo segundaCarrilana\n", saida);
    }

    [Fact]
    public void Mentres_xogan_dous_os_botons_non_cargan_nin_amosan_controis_pero_a_musica_si()
    {
        // While the second car plays, the controls and scene buttons are expected to do nothing,
        // but the music button still plays.
        string saida = Xogar("InicioVolta", "tocar carrilanaMenu spriteZona", "0.1 Return", "tocar carrilanaMenu botonControis",
            "tocar carrilanaMenu botonXogar", "tocar carrilanaMenu botonMusica", "2");
        Assert.DoesNotContain("activo controis", saida);
        Assert.DoesNotContain("transicions: Fora", saida);
        Assert.Contains("son temaOrixinal", saida);
    }

    [Fact]
    public void Invencible_chocar_coa_segunda_carrilana_remata_os_dous_xogadores()
    {
        // Two otomano touches give invincibility; after leaving it and entering the zone, hitting
        // the second car should end both players.
        string saida = Xogar("InicioVolta", "1 W", "tocar carrilanaMenu otomano", "tocar carrilanaMenu otomano", "deixar carrilanaMenu otomano",
            "tocar carrilanaMenu spriteZona", "0.1 Return", "chocar carrilanaMenu segundaCarrilana", "0.1");
        Assert.False(Comp<CaralladasCarrilanaMenu>("carrilanaMenu").xogando);
        Assert.Contains("son choqueSon\ninactivo controladorCamX1\ninactivo controladorCamX2\nactivo controladroCam1X\n\ninactivo segundaCarrilana\n", saida);
    }
}
