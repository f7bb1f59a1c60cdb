/*
 * Runs the shop screen, where points saved in PlayerPrefs buy carts in a fixed order, a head-start
 * distance and one shield. Start loads points, the highest owned cart index and the shield, paints
 * the sprites to match and opens the cart panel. Button handlers then change the shown cart, the
 * picked extra or the distance, and Mercar charges for whatever the current panel points at.
 * tendaActual picks the panel, carrilanaMostrada the shown cart and obxectoSelecionado the extra.
 * Each handler resets custe before showing it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tenda : MonoBehaviour
{
    //CANVAS MENÚ
    [Header("Canvas")]
    public GameObject carrilanasUI;
    public Animator botonEsquerdaAnim, botonDereitaAnim, botonMercarCarrilanasAnim, botonCorrerAnimReforzo, botonCorrerAnimCarrilanas;
    public GameObject reforzoUI;
    public Animator botonMaisAnim, botonMenosAnim, botonMercarReforzoAnim;
    public Animator custeAnim;

    //TEXTOS
    [Header("Textos")]
    public Text puntosText;
    public Text puntosTextS;
    public List<string> nomesCarrilanasLista;
    public Text nomeCarrilanaText, nomeCarrilanaTextS;
    public List<string> chascarrillos;
    public Text chascarrilloText;
    public Text custeText, custeTextS, mercarText, mercarTextS;
    public Text escollerText, escollerTextS;
    public GameObject disclaimer;
    public Text custeTextReforzo, custeTextSReforzo, puntosTextReforzo, puntosTextSReforzo, mercarTextReforzo, mercarTextSReforzo;
    public Text metrosMostradosText, metrosMostradosTextS, metrosChascText, metrosChascTextS;

    //CORES
    [Header("Cores")]
    public Color siluetaMercarCor;
    public Color selecionadoCor, mercadoCor;
    public Color carrilanaMercadaCor, carrilanaSeleccionadaCor;
    public Color velocidadeMetrosCor, velocidadeMaximaCor;

    //SPRITES
    [Header("Sprites")]
    public List<GameObject> carrilanasObxectos;
    public List<Image> carrilanasSprites;
    public List<Image> metrosSprite; public Image reforzoSprite;

    //SONS
    [Header("Sons")]
    public AudioSource botonSon;
    public AudioSource mercadoSon, nonMercadoSon;

    //DATOS GUARDADO
    [Header("Datos")]
    public int carrilanas; public int escudo;
    /// <summary>
    /// custe is the price of the item on screen, rewritten by Mercar and the selection handlers
    /// before it is used.
    /// </summary>
    public float puntos, custe;
    public bool tendaActual; //[FALSE:MERCAR CARRILANAS][TRUE:MERCAR REFORZO]
    /// <summary>
    /// carrilana is the cart chosen to race with, saved under "carrilana"; carrilanaMostrada is the
    /// one on screen. custesCarrilanas, like the name, joke, object and sprite lists, is indexed by
    /// carrilanaMostrada and needs at least 9 entries, as browsing wraps over 0 to 8.
    /// </summary>
    public int carrilana, carrilanaMostrada; public List<int> custesCarrilanas;
    /// <summary>
    /// metrosMostrados moves in steps of 1000 up to 5000 through MaisMetros and MenosMetros;
    /// obxectoSelecionado becomes "metros" or "reforzo" once one is picked.
    /// </summary>
    public int metrosMostrados; public string obxectoSelecionado;

    //GUARDADO + SCRIPTS
    [Header("Scripts")]
    public ControladorGuardado controladorGuardado;

    //ANIMACION FONDOS
    [Header("Fondo")]
    public List<Animation> animacionsFondo;
    void Start()
    {
        // The saved restart distance is reset each time the shop opens.
        PlayerPrefs.SetFloat("distanciaReinicio", 0);

        Cursor.visible = true; Cursor.lockState = CursorLockMode.None;

        //FONDO
        animacionsFondo[0].Play("nbTrasMenuAnim"); animacionsFondo[1].Play("mntMenusAnim"); animacionsFondo[2].Play("nbsDMenuAnim");
        // Each of the three background clips, looked up by name, is slowed to a quarter of normal
        // speed, so the list needs at least three entries.
        animacionsFondo[0]["nbTrasMenuAnim"].speed = 0.25f; animacionsFondo[1]["mntMenusAnim"].speed = 0.25f; animacionsFondo[2]["nbsDMenuAnim"].speed = 0.25f;

        //CARREGA DE DATOS
        Cargar();
        // Cargar just above has already filled puntos, carrilanas and escudo, which RecargarTextos
        // and the colouring below depend on.
        controladorGuardado.Cargar();

        RecargarTextos();

        //CRIA VISUAL
        for (int i = 0; i < 9; i++)
        {
            // First pass: owned carts get mercadoCor and the rest the silhouette colour, e.g.
            // carrilanas 2 paints 0 to 2 as owned and 3 to 8 as silhouettes. carrilana is still
            // the field value here, as PlayerPrefs is read further down.
            if (carrilanas >= i) { carrilanasSprites[i].color = mercadoCor; }
            if (carrilanas < i) { carrilanasSprites[i].color = siluetaMercarCor; }            
            if (carrilana > 0) { carrilanasSprites[0].color = mercadoCor; }
        }

        //METROS VISUAL
        if (PlayerPrefs.GetFloat("distanciaInicial") > 0)
        {
            // Any bought head-start distance marks all four distance sprites as owned.
            for (int i = 0; i < 4; i++) {  metrosSprite[i].color = mercadoCor; }            
        }

        //ESCUDO VISUAL
        if (escudo >= 1) { reforzoSprite.color = mercadoCor; }

        //TENDA -> CARRILANAS
        carrilanasUI.SetActive(true); reforzoUI.SetActive(false);        
        // Second pass repaints owned carts in carrilanaMercadaCor over the first pass, inclusive
        // of carrilanas, e.g. indices 0, 1 and 2 when it is 2.
        for (int i = 0; i < carrilanas + 1; i++) { carrilanasSprites[i].color = carrilanaMercadaCor; }
        carrilana = PlayerPrefs.GetInt("carrilana");
        // The saved selection, 0 if missing, indexes the sprite list directly, so it must lie in 0
        // to 8.
        carrilanasSprites[carrilana].color = carrilanaSeleccionadaCor;
        if(carrilana > 0) { carrilanasSprites[0].color = carrilanaMercadaCor; }
    }
    public void Update()
    {
        // Points labels are rebuilt every frame, so any change to puntos shows by the next frame.
        RecargarTextos();

        if (Input.GetMouseButtonDown(0)) { Cursor.visible = true; }        
    }

    public void Cargar()
    {
        // Missing keys give 0 points, only the first cart owned and no shield.
        puntos = PlayerPrefs.GetFloat("puntos", 0);
        carrilanas = PlayerPrefs.GetInt("carrilanas", 0);
        escudo = PlayerPrefs.GetInt("escudo", 0);
    }

    public void Mercar()
    {
        // In the extras panel nothing happens, not even saving, until metros or reforzo has been
        // picked.
        if (tendaActual && obxectoSelecionado != "metros" && obxectoSelecionado != "reforzo") { return; }
        // Price by case: the cart panel uses the list entry for the shown cart; distance costs a
        // tenth of metrosMostrados, e.g. 3000 costs 300; the shield costs a flat 100.
        if(!tendaActual) { custe = custesCarrilanas[carrilanaMostrada]; }
        else if (obxectoSelecionado == "metros") { custe = 0.1f * metrosMostrados; } else { custe = 100; }
        if (puntos >= custe)
        {
            // pasar starts true and a branch clears it when the item is already owned or out of
            // order; points are taken only if it stays true.
            bool pasar = true;

            //SISTEMA COMPRAR CARRILANAS
            if (!tendaActual)
            {
                botonMercarCarrilanasAnim.SetTrigger("Pulsado");

                // Carts are bought strictly in order: only the one right after the highest owned
                // passes. With carrilanas 2, showing 3 buys it and raises carrilanas to 3, while
                // showing 2 or 5 clears pasar.
                if (carrilanaMostrada - carrilanas != 1) { pasar = false; }
                
                if (pasar == true && (carrilanaMostrada - carrilanas) == 1)
                {
                    carrilanas++;
                    carrilanasSprites[carrilanaMostrada].color = carrilanaMercadaCor;
                }
            }

            //SISTEMA COMPRAR REFORZOS
            if (tendaActual && obxectoSelecionado == "metros" && PlayerPrefs.GetFloat("distanciaInicial") < metrosMostrados)
            { 
                // The distance is stored directly in PlayerPrefs as the raw value, e.g. 3000,
                // while the labels show a fifth of it (600m).
                PlayerPrefs.SetFloat("distanciaInicial", metrosMostrados);
                for (int i = 0; i < 4; i++) { metrosSprite[i].color = mercadoCor; }
                botonMercarReforzoAnim.SetTrigger("Pulsado");
            }
            else if(tendaActual && obxectoSelecionado == "metros" && PlayerPrefs.GetFloat("distanciaInicial") >= metrosMostrados)
            {
                // A stored distance at or above the shown one counts as owned and nothing is
                // charged; this includes metrosMostrados 0, whose price is 0.
                pasar = false;
                for (int i = 0; i < 4; i++) { metrosSprite[i].color = mercadoCor; }
                botonMercarReforzoAnim.SetTrigger("Pulsado");
            }

            if (tendaActual && obxectoSelecionado == "reforzo")
            {
                // Only one shield can be held: with escudo already 1 the buy is refused, otherwise
                // it becomes 1.
                if (escudo >= 1) { pasar = false; }
                if (escudo <= 0) { escudo = 1; }
                reforzoSprite.color = mercadoCor;
                botonMercarReforzoAnim.SetTrigger("Pulsado");
            }

            if (pasar == true)
            {
                // Deduction happens only here, after every branch has had the chance to refuse.
                puntos -= custe;
                if (!tendaActual) { mercarText.text = "MERCADO"; mercarTextS.text = "MERCADO"; }
                else if (tendaActual) { mercarTextReforzo.text = "MERCADO"; mercarTextSReforzo.text = "MERCADO"; }

                //AUDIO
                mercadoSon.Play();
            }
            if (pasar == false)
            {
                if (!tendaActual)
                {
                    // Default refusal for an owned cart, replaced when the shown cart is more than
                    // one past the highest owned.
                    mercarText.text = "QUE XA O TES, OH"; mercarTextS.text = "QUE XA O TES, OH";

                    if (carrilanaMostrada - carrilanas > 1) { mercarText.text = "TES QUE MERCAR OUTRAS ANTES"; mercarTextS.text = "TES QUE MERCAR OUTRAS ANTES"; }
                }
                else if(tendaActual) { mercarTextReforzo.text = "QUE XA O TES, OH"; mercarTextSReforzo.text = "QUE XA O TES, OH"; }
                //AUDIO
                nonMercadoSon.Play();
            }
            RecargarTextos();
        }
        else if (puntos < custe)
        {
            // Short of points, the button still animates and the message separates items not yet
            // owned from ones already held.
            if (!tendaActual) { botonMercarCarrilanasAnim.SetTrigger("Pulsado"); }
            else if(tendaActual) { botonMercarReforzoAnim.SetTrigger("Pulsado"); }
            if (!tendaActual)
            {
                // An owned cart still reports as owned, and any unowned one, even out of order,
                // reports the lack of points.
                if (carrilanaMostrada > carrilanas) { mercarText.text = "NON TE CHEGAN OS CUARTOS"; mercarTextS.text = "NON TE CHEGAN OS CUARTOS"; }
                else if (carrilanaMostrada <= carrilanas) { mercarText.text = "QUE XA O TES, OH"; mercarTextS.text = "QUE XA O TES, OH"; }
            }
            else if(tendaActual)
            {
                if (escudo <= 0 && obxectoSelecionado == "reforzo") { mercarTextReforzo.text = "NON TE CHEGAN OS CUARTOS"; mercarTextSReforzo.text = "NON TE CHEGAN OS CUARTOS"; }
                else if (escudo >= 1 && obxectoSelecionado == "reforzo") { mercarTextReforzo.text = "NON TES CUARTOS, PERO XA TES UN CACHIBACHE DESTES"; mercarTextSReforzo.text = "NON TES CUARTOS, PERO XA TES UN CACHIBACHE DESTES"; }
                else if (PlayerPrefs.GetFloat("distanciaInicial") < metrosMostrados && obxectoSelecionado == "metros") { mercarTextReforzo.text = "NON TE CHEGAN OS CUARTOS"; mercarTextSReforzo.text = "NON TE CHEGAN OS CUARTOS"; }
                else if (PlayerPrefs.GetFloat("distanciaInicial") >= metrosMostrados && obxectoSelecionado == "metros") { mercarTextReforzo.text = "NON TES CUARTOS, PERO XA TES ESES METROS NA CONTA"; mercarTextSReforzo.text = "NON TES CUARTOS, PERO XA TES ESES METROS NA CONTA"; }
            }

            //AUDIO
            nonMercadoSon.Play();
        }
        // Both the success and the shortfall paths end by saving; a bought distance was already
        // written above.
        Gardar();
    }
    public void SeleccionarCarrilana()
    {
        // Only owned carts can be chosen: the old choice drops back to the owned colour, the new
        // index is saved and highlighted; otherwise the label stays on the buy-first text.
        escollerText.text = "TELA QUE MERCAR"; escollerTextS.text = "TELA QUE MERCAR";
        if (carrilanas >= carrilanaMostrada)
        {
            carrilanasSprites[carrilana].color = carrilanaMercadaCor;
            carrilana = carrilanaMostrada;
            PlayerPrefs.SetInt("carrilana", carrilana);

            carrilanasSprites[carrilanaMostrada].color = carrilanaSeleccionadaCor;
            escollerText.text = "ESCOLLIDA"; escollerTextS.text = "ESCOLLIDA";
        }        
    }
    public void RecargarTextos()
    {
        // Pads puntos with zeros to at least three, four or five digits by range and drops
        // decimals by rounding, so 45 shows as x045 and 1234.6 as x1235; longer numbers print in
        // full.
        if (puntos < 1000)
        {
            puntosText.text = "x" + puntos.ToString("#000"); puntosTextS.text = "x" + puntos.ToString("#000");
            puntosTextReforzo.text = "x" + puntos.ToString("#000"); puntosTextSReforzo.text = "x" + puntos.ToString("#000");
        }
        else if (puntos >= 1000 && puntos < 10000)
        {
            puntosText.text = "x" + puntos.ToString("#0000"); puntosTextS.text = "x" + puntos.ToString("#0000");
            puntosTextReforzo.text = "x" + puntos.ToString("#0000"); puntosTextSReforzo.text = "x" + puntos.ToString("#0000");
        }
        else if (puntos >= 10000)
        {
            puntosText.text = "x" + puntos.ToString("#00000"); puntosTextS.text = "x" + puntos.ToString("#00000");
            puntosTextReforzo.text = "x" + puntos.ToString("#00000"); puntosTextSReforzo.text = "x" + puntos.ToString("#00000");
        }
    }

    public void SeguinteCarrilana()
    {
        // Steps forward through the nine carts and wraps from 8 back to 0.
        if(carrilanaMostrada < 8) { carrilanaMostrada += 1; }
        else if(carrilanaMostrada >= 8) { carrilanaMostrada = 0; }
        // MERCADO marks an owned cart, MERCAR one still for sale.
        if (carrilanas >= carrilanaMostrada) { mercarText.text = "MERCADO"; mercarTextS.text = "MERCADO"; }
        if (carrilanas < carrilanaMostrada) { mercarText.text = "MERCAR"; mercarTextS.text = "MERCAR"; }

        nomeCarrilanaText.text = nomesCarrilanasLista[carrilanaMostrada]; nomeCarrilanaTextS.text = nomesCarrilanasLista[carrilanaMostrada];
        chascarrilloText.text = chascarrillos[carrilanaMostrada];
        custeText.text = "x" + custesCarrilanas[carrilanaMostrada]; custeTextS.text = "x" + custesCarrilanas[carrilanaMostrada];

        for (int i = 0; i < 9; i++)
        {
            // Only the shown cart's model stays active.
            if (i != carrilanaMostrada) { carrilanasObxectos[i].SetActive(false); }
            if (i == carrilanaMostrada) { carrilanasObxectos[i].SetActive(true); }
        }

        botonDereitaAnim.SetTrigger("Pulsado");

        // The disclaimer shows for every cart except the first.
        if (carrilanaMostrada != 0) { disclaimer.SetActive(true); }
        if (carrilanaMostrada == 0) { disclaimer.SetActive(false); }
        
        // The owned colour is restored before the selection check, so the chosen cart ends
        // highlighted and reads ESCOLLIDA while other owned carts read ESCOLLER.
        if (carrilanas >= carrilanaMostrada) { carrilanasSprites[carrilanaMostrada].color = carrilanaMercadaCor; }
        escollerText.text = "ESCOLLER"; escollerTextS.text = "ESCOLLER";
        if (carrilanaMostrada == carrilana) { carrilanasSprites[carrilanaMostrada].color = carrilanaSeleccionadaCor; escollerText.text = "ESCOLLIDA"; escollerTextS.text = "ESCOLLIDA"; }
    }

    public void AnteriorCarrilana()
    {
        // Steps back and wraps from 0 to 8; the refresh after it matches SeguinteCarrilana.
        if(carrilanaMostrada == 0) { carrilanaMostrada = 8; }
        else if(carrilanaMostrada > 0) { carrilanaMostrada -= 1; }
        if (carrilanas >= carrilanaMostrada) { mercarText.text = "MERCADO"; mercarTextS.text = "MERCADO"; }
        if (carrilanas < carrilanaMostrada) { mercarText.text = "MERCAR"; mercarTextS.text = "MERCAR"; }

        nomeCarrilanaText.text = nomesCarrilanasLista[carrilanaMostrada]; nomeCarrilanaTextS.text = nomesCarrilanasLista[carrilanaMostrada];
        chascarrilloText.text = chascarrillos[carrilanaMostrada];
        custeText.text = "x" + custesCarrilanas[carrilanaMostrada]; custeTextS.text = "x" + custesCarrilanas[carrilanaMostrada];

        for (int i = 0; i < 9; i++)
        {
            if (i != carrilanaMostrada) { carrilanasObxectos[i].SetActive(false); }
            if (i == carrilanaMostrada) { carrilanasObxectos[i].SetActive(true); }
        }

        botonEsquerdaAnim.SetTrigger("Pulsado");

        if (carrilanaMostrada != 0) { disclaimer.SetActive(true); }
        if (carrilanaMostrada == 0) { disclaimer.SetActive(false); }

        if (carrilanas >= carrilanaMostrada) { carrilanasSprites[carrilanaMostrada].color = carrilanaMercadaCor; }
        escollerText.text = "ESCOLLER"; escollerTextS.text = "ESCOLLER";
        if (carrilanaMostrada == carrilana) { carrilanasSprites[carrilanaMostrada].color = carrilanaSeleccionadaCor; escollerText.text = "ESCOLLIDA"; escollerTextS.text = "ESCOLLIDA"; }
    }

    public void MaisMetros()
    {
        // The cost animation fires only when switching into metros, not on every press.
        if (obxectoSelecionado != "metros") { custeAnim.SetTrigger("Metros"); }
        obxectoSelecionado = "metros";

        // Rises by 1000 up to a cap of 5000.
        if (metrosMostrados < 5000) { metrosMostrados += 1000; }
        // The label shows a fifth of the value by integer division, e.g. 5000 shows as 1000m.
        metrosMostradosText.text = (metrosMostrados/5) + "m"; metrosMostradosTextS.text = (metrosMostrados/5) + "m";
        botonMaisAnim.SetTrigger("Pulsado");
        // Levels the stored distance already covers read MERCADO.
        if (metrosMostrados <= PlayerPrefs.GetFloat("distanciaInicial")) { mercarTextReforzo.text = "MERCADO"; mercarTextSReforzo.text = "MERCADO"; }
        // Same price rule as Mercar, e.g. 2000 costs 200.
        custe = 0.1f * metrosMostrados;
        custeTextReforzo.text = "x"+custe; custeTextSReforzo.text = "x"+custe;

        // Each 1000 step has its own joke; only 5000 uses the top-speed colour.
        if (metrosMostrados == 1000) 
        { 
            metrosChascText.text = "CUIDAO CAS GAIVOTAS"; metrosChascTextS.text = "CUIDAO CAS GAIVOTAS";
            metrosChascText.color = velocidadeMetrosCor;
        }
        else if (metrosMostrados == 2000) 
        { 
            metrosChascText.text = "AHÍ VEÑEN OS VENTOLÍNS"; metrosChascTextS.text = "AHÍ VEÑEN OS VENTOLÍNS";
            metrosChascText.color = velocidadeMetrosCor;
        }
        else if (metrosMostrados == 3000) 
        { 
            metrosChascText.text = "OLLO Ó RADAR"; metrosChascTextS.text = "OLLO Ó RADAR";
            metrosChascText.color = velocidadeMetrosCor;
        }
        else if (metrosMostrados == 4000) 
        {
            metrosChascText.text = "MÁNDATE XA PO MÁXIMO, OU"; metrosChascTextS.text = "MÁNDATE XA PO MÁXIMO, OU";
            metrosChascText.color = velocidadeMetrosCor;
        }
        else if (metrosMostrados == 5000) 
        { 
            metrosChascText.text = "HOT WHEELS, VELOCIDADE A TOPE"; metrosChascTextS.text = "HOT WHEELS, VELOCIDADE A TOPE";
            metrosChascText.color = velocidadeMaximaCor;
        }
    }
    
    public void MenosMetros()
    {
        if (obxectoSelecionado != "metros") { custeAnim.SetTrigger("Metros"); }
        obxectoSelecionado = "metros";

        // Falls by 1000 while above 0, so from a multiple of 1000 it stops at 0, where the price
        // is also 0.
        if (metrosMostrados > 0) { metrosMostrados -= 1000; }
        metrosMostradosText.text = (metrosMostrados/5) + "m"; metrosMostradosTextS.text = (metrosMostrados/5) + "m";
        botonMenosAnim.SetTrigger("Pulsado");
        custe = 0.1f * metrosMostrados;
        custeTextReforzo.text = "x" + custe; custeTextSReforzo.text = "x" + custe;

        // 5000 cannot be reached going down, so this chain covers 0 to 4000 instead.
        if (metrosMostrados == 1000)
        {
            metrosChascText.text = "CUIDAO CAS GAIVOTAS"; metrosChascTextS.text = "CUIDAO CAS GAIVOTAS";
            metrosChascText.color = velocidadeMetrosCor;
        }
        else if (metrosMostrados == 2000)
        {
            metrosChascText.text = "AHÍ VEÑEN OS VENTOLÍNS"; metrosChascTextS.text = "AHÍ VEÑEN OS VENTOLÍNS";
            metrosChascText.color = velocidadeMetrosCor;
        }
        else if (metrosMostrados == 3000)
        {
            metrosChascText.text = "OLLO Ó RADAR"; metrosChascTextS.text = "OLLO Ó RADAR";
            metrosChascText.color = velocidadeMetrosCor;
        }
        else if (metrosMostrados == 4000)
        {
            metrosChascText.text = "MÁNDATE XA PO MÁXIMO, OU"; metrosChascTextS.text = "MÁNDATE XA PO MÁXIMO, OU";
            metrosChascText.color = velocidadeMetrosCor;
        }
        else if (metrosMostrados == 0)
        {
            metrosChascText.text = "RECÓRTALLE UNS METROS, VEÑA"; metrosChascTextS.text = "RECÓRTALLE UNS METROS, VEÑA";
            metrosChascText.color = velocidadeMetrosCor;
        }
    }

    public void ObxectoSeleccionado(GameObject obxecto)
    {
        // Picks an extra by the clicked object's name; any other name changes nothing.
        if(obxecto.name == "reforzo")
        {
            if (obxectoSelecionado != "reforzo") { custeAnim.SetTrigger("Reforzo"); }
            obxectoSelecionado = "reforzo";
            reforzoSprite.color = selecionadoCor;
            // Flat shield price; the distance sprites drop to silhouettes unless the stored
            // distance already covers metrosMostrados.
            custe = 100;
            for (int i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetFloat("distanciaInicial") < metrosMostrados) { metrosSprite[i].color = siluetaMercarCor; }
                else if(PlayerPrefs.GetFloat("distanciaInicial") >= metrosMostrados) { metrosSprite[i].color = mercadoCor; }
            }
            custeTextReforzo.text = "x"+custe; custeTextSReforzo.text = "x"+custe;

            // An owned shield keeps the owned colour over the highlight and reports that it is
            // already held.
            if (escudo >= 1) { reforzoSprite.color = mercadoCor; mercarTextReforzo.text = "QUE XA O TES, OH"; mercarTextSReforzo.text = "QUE XA O TES, OH"; }
        }
        else if (obxecto.name == "metros")
        {
            if (obxectoSelecionado != "metros") { custeAnim.SetTrigger("Metros"); }
            obxectoSelecionado = "metros";
            // Price follows the current metrosMostrados; distance sprites are highlighted only
            // while that level is not yet covered, and the shield sprite shows owned or
            // silhouette.
            custe = 0.1f * metrosMostrados;
            for (int i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetFloat("distanciaInicial") < metrosMostrados) { metrosSprite[i].color = selecionadoCor; }
                else if(PlayerPrefs.GetFloat("distanciaInicial") >= metrosMostrados) { metrosSprite[i].color = mercadoCor; }
            }
            if(escudo <= 0) { reforzoSprite.color = siluetaMercarCor; }
            else if(escudo >= 1) { reforzoSprite.color = mercadoCor; }
            custeTextReforzo.text = "x" + custe; custeTextSReforzo.text = "x" + custe;
        }
    }

    public void SonBoton() { botonSon.Play(); }

    public void BotonCorrer()
    {
        // Animates the run button of whichever panel is showing.
        if (tendaActual) { botonCorrerAnimReforzo.SetTrigger("Pulsado"); }
        if (!tendaActual) { botonCorrerAnimCarrilanas.SetTrigger("Pulsado"); }
    }

    //INVERSIÓN TENDA
    public void CambioTenda()
    {
        // Panels are swapped by the current flag, which is then flipped, so true means the extras
        // panel is showing. Start opens the cart panel without touching the flag, so the two agree
        // only if it starts false.
        if (tendaActual)
        {
            carrilanasUI.SetActive(true); reforzoUI.SetActive(false);            
        }
        if (!tendaActual)
        {
            carrilanasUI.SetActive(false); reforzoUI.SetActive(true);            
        }
        tendaActual = !tendaActual;
    }

    //GARDAR DATOS
    public void Gardar()
    {
        // Saves points, highest owned cart and shield; the chosen cart and bought distance are
        // written to PlayerPrefs where they change.
        PlayerPrefs.SetFloat("puntos", puntos);
        PlayerPrefs.SetInt("carrilanas", carrilanas);
        PlayerPrefs.SetInt("escudo", escudo);
    }
}
