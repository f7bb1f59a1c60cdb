/*
 * Builds the start-menu scene: a drivable cart with physics and boost visuals, the pickup and
 * obstacle targets it can touch, a second cart for two players, and four menu buttons. The menu
 * music and the original theme are made once, and the same AudioSource instances go to the save
 * controller, the first cart and the second cart, so all of them act on one sound. The save
 * controller is built before the carts because the first cart is stored back into it, and the two
 * carts then get references to each other.
 */
using System.Collections.Generic;
using UnityEngine;
using static Construtor;

// O menú: a carrilana que se conduce, os pickups, os botóns e a zona de dous xogadores
public static class EsceaInicioVolta
{
    public static void Construir()
    {
        Obx("controladorMenus").AddComponent<ControladorMenus>();

        AudioSource musicaMenu = Son("musicaMenu", 60f, true, true);
        AudioSource temaOrixinal = Son("temaOrixinal", 30f);

        ControladorGuardado guardado = Guardado();
        guardado.musicaBit = musicaMenu;
        guardado.musicaOrixinal = temaOrixinal;

        Transicions transicions = guardado.transicions;
        transicions.controis = Obx("controis", 0, false);
        transicions.textoControis = Texto("textoControis", transicions.controis);
        transicions.animTextoControis = transicions.textoControis.gameObject.AddComponent<Animator>();
        transicions.botonSon = Son("botonSon");
        transicions.btnXogarRecordsAnim = Animador("btnXogarRecordsAnim");
        // Marks these transitions as the start menu's; the shop, records and race builders leave
        // this field unset.
        transicions.menuInicio = true;

        // Layer 8 is the same layer the race carts get in EsceaXogo.
        GameObject obxCarrilana = Tocable("carrilanaMenu", 8);
        Rigidbody rb = obxCarrilana.AddComponent<Rigidbody>();
        CarrilanaMenu fisicas = obxCarrilana.AddComponent<CarrilanaMenu>();
        fisicas.rb = rb;
        // The second cart below gets the same four values, so both carts handle alike.
        fisicas.aceleracion = 12f;
        fisicas.velocidadeMaxima = 6f;
        fisicas.velocidadeRot = 150f;
        fisicas.derrape = 0.9f;
        CaralladasCarrilanaMenu carrilana = obxCarrilana.AddComponent<CaralladasCarrilanaMenu>();
        carrilana.anim = obxCarrilana.AddComponent<Animator>();
        carrilana.animObx = Animador("animObx", obxCarrilana);
        // The boost visuals start hidden as children of the cart, so once shown they move with it.
        carrilana.ventolinObx = Obx("ventolinObx", 0, false, obxCarrilana);
        carrilana.guitarraObx = Obx("guitarraObx", 0, false, obxCarrilana);
        carrilana.otomanoObx = Obx("otomanoObx", 0, false, obxCarrilana);
        carrilana.pickupSon = Son("pickupSon");
        carrilana.destruirSon = Son("destruirSon");
        carrilana.choqueSon = Son("choqueSon");
        carrilana.saltoSon = Son("saltoSon");
        carrilana.carrilanaSon = Son("carrilanaSon", 1f, true, true);
        carrilana.musicaInivincible = Son("musicaInivincible", 20f, true);
        carrilana.musicaMenu = musicaMenu;
        carrilana.temaOrixinal = temaOrixinal;
        carrilana.controladorFisicas = fisicas;
        guardado.caralladasCarrilanaMenu = carrilana;

        // Layers 14, 15 and 16 are the ones the race scene gives to pickupsMuni, pickupsSalto and
        // pickupsOtomano.
        Tocable("guitarra", 14);
        Tocable("ventolin", 15);
        carrilana.otomanoAnim = Tocable("otomano", 16).AddComponent<Animator>();
        Tocable("obstaculoChan", 11).AddComponent<Animator>();
        Tocable("obstaculoAereo", 12);

        // The zone and the second cart share layer 9; only the second cart starts inactive.
        GameObject spriteZona = Tocable("spriteZona", 9);
        GameObject obxSegunda = Tocable("segundaCarrilana", 9, false);
        SegundaCarrilana segunda = obxSegunda.AddComponent<SegundaCarrilana>();
        segunda.rb = obxSegunda.AddComponent<Rigidbody>();
        segunda.anim = obxSegunda.AddComponent<Animator>();
        segunda.camaraAchegamento = Camara("camaraAchegamento");
        segunda.camaraPrimeiroXogadorRally = Camara("camaraPrimeiroXogadorRally");
        segunda.camaraSegundoXogadorRally = Camara("camaraSegundoXogadorRally");
        // Priority 20 against the default 10 of the other three cameras, so Cinemachine starts on
        // this single-player camera.
        segunda.camaraUnXogador = Camara("camaraUnXogador", 20);
        segunda.controladorCamX1 = Obx("controladorCamX1", 0, false);
        segunda.controladorCamX2 = Obx("controladorCamX2", 0, false);
        segunda.camX1 = Obx("camX1", 0, false);
        segunda.camX2 = Obx("camX2", 0, false);
        // Unlike the other camera controllers and cameras, this object starts active.
        segunda.controladroCam1X = Obx("controladroCam1X");
        segunda.aceleracion = 12f;
        segunda.velocidadeMaxima = 6f;
        segunda.velocidadeRot = 150f;
        segunda.derrape = 0.9f;
        segunda.carrilanaMenu = carrilana;
        segunda.carrilanaSon = Son("carrilanaSonDous", 1f, true, true, obxSegunda);
        segunda.choqueSon = Son("choqueSonDous", 1f, false, false, obxSegunda);
        segunda.musicaMenu = musicaMenu;
        segunda.spriteZona = spriteZona;
        segunda.uiCanvasComo = Obx("uiCanvasComo");
        carrilana.segundaCarrilanaObx = obxSegunda;

        // The play button leads to the shop scene rather than straight to the race; Tenda and
        // Records match the names registered in Esceas.Rexistrar.
        Boton("botonXogar", 0, "Tenda", transicions, guardado);
        Boton("botonRecords", 0, "Records", transicions, guardado);
        // Types 1 and 2 get an empty scene name; only the type 0 buttons carry a target scene.
        Boton("botonControis", 1, "", transicions, guardado);
        Boton("botonMusica", 2, "", transicions, guardado);
    }

    /// <summary>
    /// Each button ends up with two BoxColliders, the one from Tocable and a second kept as
    /// barreira, and both transition fields receive the same Transicions.
    /// </summary>
    static void Boton(string nome, int tipo, string escea, Transicions transicions, ControladorGuardado guardado)
    {
        GameObject o = Tocable(nome, 0);
        BotonInicio boton = o.AddComponent<BotonInicio>();
        boton.animator = o.AddComponent<Animator>();
        boton.barreira = o.AddComponent<BoxCollider>();
        boton.tipoBoton = tipo;
        boton.escea = escea;
        boton.controladorTransicion = transicions;
        boton.controladorTransicions = transicions;
        boton.controladorGuardado = guardado;
    }
}
