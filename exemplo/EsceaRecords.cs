/*
 * Builds the records scene: six record texts, six name texts, the points, swap and message texts
 * with their S twins, two sounds, and a save controller of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using static Construtor;

// Os records: as tres marcas, os puntos e o botón de trocalas
public static class EsceaRecords
{
    public static void Construir()
    {
        GameObject r = Obx("records");
        Records records = r.AddComponent<Records>();
        // Children are named recordsText0 to recordsText5, and below nomesText0 to nomesText5.
        records.recordsText = Lista("recordsText", 6, n => Texto(n, r));
        records.nomesText = Lista("nomesText", 6, n => Texto(n, r));
        records.puntosText = Texto("puntosText", r);
        records.puntosTextS = Texto("puntosTextS", r);
        records.trocarText = Texto("trocarText", r);
        records.trocarTextS = Texto("trocarTextS", r);
        records.mensaxeText = Texto("mensaxeText", r);
        records.mensaxeTextS = Texto("mensaxeTextS", r);
        records.advertenciaText = Texto("advertenciaText", r);
        records.trocarText.text = records.trocarTextS.text = "TROCAR";
        records.sonTrocado = Son("sonTrocado", 1f, false, false, r);
        records.sonNon = Son("sonNon", 0.5f, false, false, r);

        ControladorGuardado guardado = Guardado();
        records.controladorGuardado = guardado;
    }
}
