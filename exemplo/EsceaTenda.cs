/*
 * Builds the shop scene with two panels under one Tenda: the cart panel, active at start, and the
 * reinforcement panel, inactive. The name, joke and cost lists are parallel, nine entries each, in
 * the same order as the cart lists of CreadorCarrilana in EsceaXogo. Each visible text has an S
 * twin filled with the same string, and the start texts show entry 0 as already bought.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Construtor;

// A tenda: as nove carrilanas na orde de CreadorCarrilana e os reforzos (metros e escudo)
public static class EsceaTenda
{
    public static void Construir()
    {
        GameObject t = Obx("tenda");
        Tenda tenda = t.AddComponent<Tenda>();

        ControladorGuardado guardado = Guardado();
        tenda.controladorGuardado = guardado;

        // Entry i of the names, jokes and costs describes the same cart, and the nine entries
        // match the nine cart objects, sprites and race-scene lists.
        tenda.nomesCarrilanasLista = new List<string> { "básica", "clásico", "bólido", "barril", "viño", "ataúde", "picapedra", "cabra", "homer" };
        tenda.chascarrillos = new List<string>
        {
            "CATRO TÁBOAS E UNHAS RODAS: NON PIDAS MÁIS",
            "COMA A DO TEU AVÓ, PERO SEN FREOS",
            "ROMPE O VENTO E AS PERNAS",
            "SE CHOCAS, POLO MENOS HAI VIÑO DENTRO",
            "DE RIBEIRO, E BAIXA COMA UN CARRO",
            "PARA CANDO NON CHEGUES Á META",
            "DE PEDRA, COMA AS CABEZAS DOS QUE A FIXERON",
            "TIRA AO MONTE, PERO BAIXA",
            "MMM... FILLOAS"
        };
        // Entry 0 costs 0, which matches the cart panel starting on x0 and MERCADO for the first
        // cart.
        tenda.custesCarrilanas = new List<int> { 0, 50, 100, 200, 350, 500, 750, 1000, 1500 };
        tenda.siluetaMercarCor = negro; tenda.selecionadoCor = amarelo; tenda.mercadoCor = branco;
        tenda.carrilanaMercadaCor = gris; tenda.carrilanaSeleccionadaCor = verde;
        tenda.velocidadeMetrosCor = branco; tenda.velocidadeMaximaCor = vermello;

        GameObject carrilanas = tenda.carrilanasUI = Obx("carrilanasUI", 0, true, t);
        tenda.botonEsquerdaAnim = Animador("botonEsquerda", carrilanas);
        tenda.botonDereitaAnim = Animador("botonDereita", carrilanas);
        tenda.botonMercarCarrilanasAnim = Animador("botonMercarCarrilanas", carrilanas);
        tenda.botonCorrerAnimCarrilanas = Animador("botonCorrerCarrilanas", carrilanas);
        tenda.puntosText = Texto("puntosText", carrilanas);
        tenda.puntosTextS = Texto("puntosTextS", carrilanas);
        tenda.nomeCarrilanaText = Texto("nomeCarrilanaText", carrilanas);
        tenda.nomeCarrilanaTextS = Texto("nomeCarrilanaTextS", carrilanas);
        tenda.chascarrilloText = Texto("chascarrilloText", carrilanas);
        tenda.custeText = Texto("custeText", carrilanas);
        tenda.custeTextS = Texto("custeTextS", carrilanas);
        tenda.mercarText = Texto("mercarText", carrilanas);
        tenda.mercarTextS = Texto("mercarTextS", carrilanas);
        tenda.escollerText = Texto("escollerText", carrilanas);
        tenda.escollerTextS = Texto("escollerTextS", carrilanas);
        tenda.disclaimer = Obx("disclaimer", 0, false, carrilanas);
        // Only a name ending in 0 is active: of carrilanasObxectos0 to carrilanasObxectos8 just
        // the first passes, while with ten or more entries carrilanasObxectos10 would pass too.
        tenda.carrilanasObxectos = Lista("carrilanasObxectos", 9, n => Obx(n, 0, n.EndsWith("0"), carrilanas));
        tenda.carrilanasSprites = Lista("carrilanasSprites", 9, n => Imaxe(n, carrilanas));
        // The start texts show cart 0: its name, its joke, cost x0 and the bought label.
        tenda.nomeCarrilanaText.text = tenda.nomeCarrilanaTextS.text = tenda.nomesCarrilanasLista[0];
        tenda.chascarrilloText.text = tenda.chascarrillos[0];
        tenda.custeText.text = tenda.custeTextS.text = "x0";
        tenda.mercarText.text = tenda.mercarTextS.text = "MERCADO";
        tenda.escollerText.text = tenda.escollerTextS.text = "ESCOLLER";

        // The reinforcement panel starts hidden, so the shop opens on the carts.
        GameObject reforzo = tenda.reforzoUI = Obx("reforzoUI", 0, false, t);
        tenda.botonMaisAnim = Animador("botonMais", reforzo);
        tenda.botonMenosAnim = Animador("botonMenos", reforzo);
        tenda.botonMercarReforzoAnim = Animador("botonMercarReforzo", reforzo);
        tenda.botonCorrerAnimReforzo = Animador("botonCorrerReforzo", reforzo);
        tenda.custeAnim = Animador("custe", reforzo);
        tenda.custeTextReforzo = Texto("custeTextReforzo", reforzo);
        tenda.custeTextSReforzo = Texto("custeTextSReforzo", reforzo);
        tenda.puntosTextReforzo = Texto("puntosTextReforzo", reforzo);
        tenda.puntosTextSReforzo = Texto("puntosTextSReforzo", reforzo);
        tenda.mercarTextReforzo = Texto("mercarTextReforzo", reforzo);
        tenda.mercarTextSReforzo = Texto("mercarTextSReforzo", reforzo);
        tenda.metrosMostradosText = Texto("metrosMostradosText", reforzo);
        tenda.metrosMostradosTextS = Texto("metrosMostradosTextS", reforzo);
        tenda.metrosChascText = Texto("metrosChascText", reforzo);
        tenda.metrosChascTextS = Texto("metrosChascTextS", reforzo);
        // Four images, metrosSprite0 to metrosSprite3.
        tenda.metrosSprite = Lista("metrosSprite", 4, n => Imaxe(n, reforzo));
        tenda.reforzoSprite = Imaxe("reforzo", reforzo);
        Imaxe("metros", reforzo);
        tenda.custeTextReforzo.text = tenda.custeTextSReforzo.text = "x0";
        tenda.mercarTextReforzo.text = tenda.mercarTextSReforzo.text = "MERCAR";
        tenda.metrosMostradosText.text = tenda.metrosMostradosTextS.text = "0m";

        tenda.botonSon = Son("botonSon", 0.5f, false, false, t);
        tenda.mercadoSon = Son("mercadoSon", 1f, false, false, t);
        tenda.nonMercadoSon = Son("nonMercadoSon", 1f, false, false, t);
        // Three Animation components on child objects of the shop, animacionsFondo0 to
        // animacionsFondo2.
        tenda.animacionsFondo = Lista("animacionsFondo", 3, n => Con<Animation>(n, t));
    }
}
