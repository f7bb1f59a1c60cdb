/*
 * Builds the race scene: CreadorCarrilana with two inactive copies of each of the nine cart kinds,
 * the road, game, sound, scenery and interface controllers, and a save controller. All controllers
 * are created first and only then wired by Estrada, Son, Visuais and Interfaz, since each of these
 * hands one controller references to the others. Every cart is a full player object with lane
 * positions, two colliders, sprites, a guitar launcher and a sprite-order helper. Road objects
 * come from Pickup, which gives each an Animation named after the object and the shared
 * final-layer number.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using static Construtor;

// A carreira: CreadorCarrilana coas súas nove listas de carrilanas, os controladores e a estrada
public static class EsceaXogo
{
    /// <summary>
    /// Same order as the creador fields set below and as the shop lists in EsceaTenda; the strings
    /// serve only as object-name prefixes.
    /// </summary>
    static readonly string[] listas = { "basicas", "clasicos", "bolidos", "barris", "vinhos", "ataudes", "picapedras", "cabras", "homers" };
    /// <summary>
    /// Lane heights from far to near: y 2, 0 and -2, two units apart; the roadside spots in
    /// Carrilana sit two units further out, at 4 and -4.
    /// </summary>
    static readonly Vector3[] carrís = { new Vector3(0, 2, 0), new Vector3(0, 0, 0), new Vector3(0, -2, 0) };
    /// <summary>
    /// One constant feeds both the finalEstrada layer and every VelocidadePickup.capaFinal, so the
    /// two always agree.
    /// </summary>
    const int capaFinal = 19;

    public static void Construir()
    {
        CreadorCarrilana creador = Obx("creadorCarrilana").AddComponent<CreadorCarrilana>();
        List<List<GameObject>> carrilanas = new List<List<GameObject>>();
        // Two copies per kind, named like basicas0 and basicas1, for 18 carts in all.
        foreach (string lista in listas) { carrilanas.Add(Lista(lista, 2, Carrilana)); }
        // Index i here is listas[i], so each field gets the list built from its own prefix.
        creador.basicas = carrilanas[0]; creador.clasicos = carrilanas[1]; creador.bolidos = carrilanas[2];
        creador.barris = carrilanas[3]; creador.vinhos = carrilanas[4]; creador.ataudes = carrilanas[5];
        creador.picapedras = carrilanas[6]; creador.cabras = carrilanas[7]; creador.homers = carrilanas[8];
        creador.particolas = Con<ParticleSystem>("particolas");
        // Priority 1, below the default 10 that camaraPrincipal keeps.
        creador.camaraAgachado = Camara("camaraAgachado", 1);

        ControladorEstrada estrada = Obx("controladorEstrada").AddComponent<ControladorEstrada>();
        ControladorXogo xogo = Obx("controladorXogo").AddComponent<ControladorXogo>();
        ControladorSon son = Obx("controladorSon").AddComponent<ControladorSon>();
        ObstaculosVisuais visuais = Obx("obstaculosVisuais").AddComponent<ObstaculosVisuais>();
        ControladorInterfaz interfaz = Obx("controladorInterfaz").AddComponent<ControladorInterfaz>();
        ControladorGuardado guardado = Guardado();
        Transicions transicions = guardado.transicions;
        creador.controladorXogo = xogo; creador.controladorEstrada = estrada; creador.controladorSon = son;
        creador.controladorInterfaz = interfaz; creador.controladorGuardado = guardado;

        // ControladorEstrada: comezar a 2000 leva arredor dun minuto
        xogo.avanceEstandar = 28f;
        xogo.tempoNovoSpawnPickup = 4f;
        xogo.recordList = new List<float> { 0, 0, 0 };
        xogo.controladorEstrada = estrada; xogo.controladorSon = son; xogo.controladorInterfaz = interfaz;
        xogo.controladorTransicions = transicions;
        xogo.filtroInvincible = Obx("filtroInvincible", 0, false);
        // camaraPrincipal keeps the default 10 and outranks the shake, pre-shake, between-shake
        // and memory cameras at 1 and the invincible camera at 5.
        xogo.camaraPrincipal = Camara("camaraPrincipal");
        xogo.camaraPrincipalShakeI = Camara("camaraPrincipalShakeI", 1);
        xogo.camaraPrincipalShakeII = Camara("camaraPrincipalShakeII", 1);
        xogo.camaraPrincipalPreShake = Camara("camaraPrincipalPreShake", 1);
        xogo.camaraPrincipalEntreShake = Camara("camaraPrincipalEntreShake", 1);
        xogo.camaraInvincible = Camara("camaraInvincible", 5);
        xogo.camaraMemoria = Camara("camaraMemoria", 1);

        // These run after every controller exists, because each wires references to controllers
        // made above.
        Estrada(estrada, xogo, son);
        Son(son, xogo, estrada, visuais);
        Visuais(visuais, xogo, estrada, son);
        Interfaz(interfaz, xogo, guardado, son);

        Animador("ImpactoGaivotaGuitarra");
        Animador("ImpactoTrigoGuitarra");
    }

    // Unha carrilana coma o seu prefab, inactiva ata que CreadorCarrilana a escolle
    static GameObject Carrilana(string nome)
    {
        // Layer 8, inactive, placed in the middle lane.
        GameObject o = Obx(nome, 8, false);
        o.transform.position = carrís[1];
        ControladorPersonaxeUn personaxe = o.AddComponent<ControladorPersonaxeUn>();
        // Five positions from the far roadside at y 4 through the three lanes to the near roadside
        // at y -4.
        personaxe.posCunetaLonxe = new Vector3(0, 4, 0);
        personaxe.posCarrilLonxe = carrís[0];
        personaxe.posCarrilMedio = carrís[1];
        personaxe.posCarrilPreto = carrís[2];
        personaxe.posCunetaPreto = new Vector3(0, -4, 0);
        // Two separate BoxColliders, one kept for standing and one for crouching; both start
        // enabled.
        personaxe.colliderDePe = o.AddComponent<BoxCollider>();
        personaxe.colliderAbaixo = o.AddComponent<BoxCollider>();
        personaxe.animator = o.AddComponent<Animator>();
        o.AddComponent<SaltoVelocidade>();
        o.AddComponent<CinemachineImpulseSource>();
        // Child names carry the cart name and a slash as prefix, so the 18 carts get distinct
        // child names such as basicas0/spritePersonaxe.
        personaxe.spritePersonaxe = Con<SpriteRenderer>(nome + "/spritePersonaxe", o);
        // Each boost sprite starts inactive, with its SpriteRenderer kept beside the GameObject
        // that holds it.
        personaxe.spriteReforzadaObx = Obx(nome + "/spriteReforzadaObx", 0, false, o);
        personaxe.spriteReforzada = personaxe.spriteReforzadaObx.AddComponent<SpriteRenderer>();
        personaxe.spriteVentolin = Obx(nome + "/spriteVentolin", 0, false, o);
        personaxe.spriteVentolinS = personaxe.spriteVentolin.AddComponent<SpriteRenderer>();
        personaxe.spriteGuitarra = Obx(nome + "/spriteGuitarra", 0, false, o);
        personaxe.spriteGuitarraS = personaxe.spriteGuitarra.AddComponent<SpriteRenderer>();
        personaxe.spriteOtomano = Obx(nome + "/spriteOtomano", 0, false, o);
        personaxe.spriteOtomanoS = personaxe.spriteOtomano.AddComponent<SpriteRenderer>();
        personaxe.impactoTrigo = Animador(nome + "/impactoTrigo", o);
        personaxe.impactoGaivota = Animador(nome + "/impactoGaivota", o);
        personaxe.filloasCaen = Animador(nome + "/filloasCaen", o);
        // Only the GameObject of the sparks animator is kept, and it starts inactive.
        personaxe.chispas = Animador(nome + "/chispas", o, false).gameObject;

        LanzadorGuitarra lanzador = o.AddComponent<LanzadorGuitarra>();
        // Each cart makes its own GuitarraObx at the root on layer 20, so the scene holds 18
        // objects of that name.
        GameObject guitarraObx = Tocable("GuitarraObx", 20);
        guitarraObx.AddComponent<Animator>();
        Motor.Prefab(guitarraObx);
        lanzador.colliderGuitarra = guitarraObx;
        lanzador.obxectoGuitarra = personaxe.spriteGuitarra;
        // The guitar animator goes on the cart's guitar sprite object, not on GuitarraObx.
        lanzador.animatorGuitarra = personaxe.spriteGuitarra.AddComponent<Animator>();
        lanzador.controladorPersonaxe = personaxe;
        // A new list built from carrís, so adding or removing entries leaves the shared array as
        // it is.
        lanzador.posicionOrixe = new List<Vector3>(carrís);
        personaxe.lanzadorGuitarra = lanzador;

        CapaSpriteEngadido capa = Con<CapaSpriteEngadido>(nome + "/capaSpriteEngadido", o);
        capa.spriteObxectivo = capa.gameObject.AddComponent<SpriteRenderer>();
        capa.controladorPersonaxe = personaxe;
        // Three sort orders on the ground and three in the air; at each index the air value is the
        // higher one (65 and 145, 115 and 195, 165 and 255).
        capa.listaOrdeChan = new List<int> { 65, 115, 165 };
        capa.listaOrdeAire = new List<int> { 145, 195, 255 };
        return o;
    }

    static void Estrada(ControladorEstrada estrada, ControladorXogo xogo, ControladorSon son)
    {
        GameObject e = estrada.gameObject;
        estrada.controladorXogo = xogo;
        // Six Animation components on children of the road, animacionsEstrada0 to
        // animacionsEstrada5.
        estrada.animacionsEstrada = Lista("animacionsEstrada", 6, n => Con<Animation>(n, e));
        // Not stored; it carries layer capaFinal, the same number every Pickup receives.
        Tocable("finalEstrada", capaFinal, true, e);

        // The ground obstacles must exist before the loop below, which parents one chivato under
        // each of them by index.
        estrada.obstaculosChan = Lista("obstaculosChan", 3, n => Pickup(n, 10, "obstaculoChan", e, estrada, son));
        List<GameObject> chivatos = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // Layer 18 and active itself, but hidden while its parent obstacle stays inactive, as
            // Pickup makes it.
            GameObject c = Tocable("chivatoTrigo" + i, 18, true, estrada.obstaculosChan[i]);
            ChivatoTrigo chivato = c.AddComponent<ChivatoTrigo>();
            chivato.numeroTrigo = i;
            chivato.controladorEstrada = estrada;
            // All three chivatos share the same two lists: the obstacles, and the chivato list
            // this loop fills, so once the loop ends each one sees all three chivatos.
            chivato.trigoBorrar = estrada.obstaculosChan;
            chivato.trigoBorrarChivato = chivatos;
            chivatos.Add(c);
        }
        estrada.obstaculosAereo = Lista("obstaculosAereo", 3, n => Pickup(n, 11, "obstaculoAereo", e, estrada, son));
        estrada.tronco = Pickup("tronco", 10, "tronco", e, estrada, son);
        // Both GetComponent calls reach the one VelocidadePickup added by Pickup; the second adds
        // EliminadorTronco to the object just stored.
        estrada.tronco.GetComponent<VelocidadePickup>().eliminadorTronco = Tocable("eliminadorTronco", 0, true, e);
        estrada.tronco.GetComponent<VelocidadePickup>().eliminadorTronco.AddComponent<EliminadorTronco>();

        estrada.pickupsPuntos = Lista("pickupsPuntos", 5, n =>
        {
            // Each group starts inactive while its three pancakes are made active, so they show as
            // soon as the group is turned on.
            GameObject grupo = Obx(n, 0, false, e);
            DesactivadorPickups desactivador = grupo.AddComponent<DesactivadorPickups>();
            // Names run pickupsPuntos0/filloa0 to pickupsPuntos0/filloa2 and so on, all on layer
            // 13.
            desactivador.contido = Lista(n + "/filloa", 3, f => Pickup(f, 13, "pickup", grupo, estrada, son, true));
            // Three start positions, all zero here.
            desactivador.posicionsIniciais = new List<Vector3> { Vector3.zero, Vector3.zero, Vector3.zero };
            for (int i = 0; i < 3; i++)
            {
                VelocidadePickup filloa = desactivador.contido[i].GetComponent<VelocidadePickup>();
                filloa.desactivadorPickups = desactivador;
                // Each pancake lists the other two: i 0 gets 1 and 2, i 1 gets 2 and 0, i 2 gets 0
                // and 1. This replaces the empty list set by Pickup.
                filloa.outrosNaLista = new List<GameObject> { desactivador.contido[(i + 1) % 3], desactivador.contido[(i + 2) % 3] };
                // Only the third pancake of each group has chivato set.
                filloa.chivato = i == 2;
            }
            return grupo;
        });
        // The three boost kinds use layers 14, 15 and 16 and share the tipo boost.
        estrada.pickupsMuni = Lista("pickupsMuni", 3, n => Pickup(n, 14, "boost", e, estrada, son));
        estrada.pickupsSalto = Lista("pickupsSalto", 3, n => Pickup(n, 15, "boost", e, estrada, son));
        estrada.pickupsOtomano = Lista("pickupsOtomano", 3, n => Pickup(n, 16, "boost", e, estrada, son));
        // Empty lists: no shield, spike or slowdown boosts are placed in this scene.
        estrada.boostsEscudo = new List<GameObject>();
        estrada.boostsPinchos = new List<GameObject>();
        estrada.boostsRalentizador = new List<GameObject>();
    }

    // Un obxecto da estrada: corre coa súa animación á velocidade da estrada e volve ao comezo no final
    static GameObject Pickup(string nome, int capa, string tipo, GameObject pai, ControladorEstrada estrada, ControladorSon son, bool activo = false)
    {
        // Inactive unless the caller passes true; only the pancakes do.
        GameObject o = Tocable(nome, capa, activo, pai);
        VelocidadePickup v = o.AddComponent<VelocidadePickup>();
        v.controladorEstrada = estrada;
        v.controladorSon = son;
        v.animacion = o.AddComponent<Animation>();
        // The animation name is the object name plus Anim, e.g. troncoAnim; the Animation class
        // shown makes a state for any name on first use.
        v.nomeAnimacion = nome + "Anim";
        v.capaFinal = capaFinal;
        v.tipoObxecto = tipo;
        // Starts empty; the pancake builder overwrites it with the two siblings.
        v.outrosNaLista = new List<GameObject>();
        // Only ground and aerial obstacles get an Animator beside their Animation.
        if (tipo == "obstaculoChan" || tipo == "obstaculoAereo") { o.AddComponent<Animator>(); }
        return o;
    }

    /// <summary>
    /// This method shares its name with Construtor.Son, so inside this class the plain name finds
    /// this method and the sound builder has to be called with its class name.
    /// </summary>
    static void Son(ControladorSon son, ControladorXogo xogo, ControladorEstrada estrada, ObstaculosVisuais visuais)
    {
        GameObject s = son.gameObject;
        // Six tracks: 0, 3 and 5 loop (120, 60 and 60 seconds), while 1, 2 and 4 play once (20, 30
        // and 30 seconds); none starts on awake.
        son.musicaBit = new List<AudioSource>
        {
            Construtor.Son("musicaBit0", 120f, true, false, s), Construtor.Son("musicaBit1", 20f, false, false, s),
            Construtor.Son("musicaBit2", 30f, false, false, s), Construtor.Son("musicaBit3", 60f, true, false, s),
            Construtor.Son("musicaBit4", 30f, false, false, s), Construtor.Son("musicaBit5", 60f, true, false, s)
        };
        son.choqueTrigo = Construtor.Son("choqueTrigo", 1f, false, false, s);
        son.palla = Construtor.Son("palla", 1f, false, false, s);
        son.choqueGaivota = Construtor.Son("choqueGaivota", 1f, false, false, s);
        son.velocidadeCarrilana = Obx("velocidadeCarrilana", 0, false, s);
        // Loops and plays on awake, but sits on an inactive object, so it only sounds once
        // velocidadeCarrilana is turned on.
        son.velocidadeCarrilanaSon = Construtor.Son("velocidadeCarrilanaSon", 1f, true, true, son.velocidadeCarrilana);
        son.flash = Construtor.Son("flash", 1f, false, false, s);
        son.filloa = Construtor.Son("filloa", 0.5f, false, false, s);
        son.lanzamentoGuitarra = Construtor.Son("lanzamentoGuitarra", 1f, false, false, s);
        son.invincibleEfecto = Construtor.Son("invincibleEfecto", 1f, false, false, s);
        son.perdaPuntos = Construtor.Son("perdaPuntos", 1f, false, false, s);
        son.boton = Construtor.Son("boton", 0.5f, false, false, s);
        // 34, 22 and 8 three-second lines, named dialogoAleatorio0 to dialogoAleatorio33 and
        // likewise for the other two.
        son.dialogoAleatorio = Lista("dialogoAleatorio", 34, n => Construtor.Son(n, 3f, false, false, s));
        son.dialogoBenvida = Lista("dialogoBenvida", 22, n => Construtor.Son(n, 3f, false, false, s));
        son.dialogoFinal = Lista("dialogoFinal", 8, n => Construtor.Son(n, 3f, false, false, s));
        son.controladorXogo = xogo;
        son.controladorEstrada = estrada;
        son.controladorVisuais = visuais;
    }

    static void Visuais(ObstaculosVisuais visuais, ControladorXogo xogo, ControladorEstrada estrada, ControladorSon son)
    {
        GameObject v = visuais.gameObject;
        visuais.controladorEstrada = estrada; visuais.controladorXogo = xogo; visuais.controladorSon = son;
        // All scenery groups start inactive.
        visuais.radar = Obx("radar", 0, false, v);
        visuais.arboresDiante = Obx("arboresDiante", 0, false, v);
        visuais.arboresFondo = Obx("arboresFondo", 0, false, v);
        visuais.separadoresFondo = Obx("separadoresFondo", 0, false, v);
        visuais.separadoresDiante = Obx("separadoresDiante", 0, false, v);
        visuais.vallasFondo = Obx("vallasFondo", 0, false, v);
        visuais.vallasDiante = Obx("vallasDiante", 0, false, v);
        visuais.rushmore = Obx("rushmore", 0, false, v);
        visuais.vallasMadeiraFondo = Obx("vallasMadeiraFondo", 0, false, v);
        visuais.vallasMadeiraDiante = Obx("vallasMadeiraDiante", 0, false, v);
        visuais.comentarista = Lista("comentarista", 7, n => Obx(n, 0, false, v));
        visuais.comentaristaAnim = Animador("comentaristaAnim", v);
        // The two commentator objects with Animators start active, unlike the seven comentarista
        // objects.
        visuais.comentaristaControis = Obx("comentaristaControis", 0, true, v);
        visuais.comentaristaControisAnim = visuais.comentaristaControis.AddComponent<Animator>();
        visuais.comentaristaFinal = Obx("comentaristaFinal", 0, true, v);
        visuais.comentaristaFinalAnim = visuais.comentaristaFinal.AddComponent<Animator>();
        // Three zero records alongside three hidden markers.
        visuais.records = new List<float> { 0, 0, 0 };
        visuais.marcasRecords = Lista("marcasRecords", 3, n => Obx(n, 0, false, v));
    }

    static void Interfaz(ControladorInterfaz interfaz, ControladorXogo xogo, ControladorGuardado guardado, ControladorSon son)
    {
        interfaz.controladorXogo = xogo; interfaz.controladorGuardado = guardado; interfaz.controladorSon = son;
        // The start images below use gris, the colour also given to imaxeInactiva.
        interfaz.imaxeActiva = branco; interfaz.imaxeInactiva = gris;
        interfaz.corMenos = vermello; interfaz.corMais = verde; interfaz.corNeutro = branco;
        interfaz.corMultiI = amarelo; interfaz.corMultiII = azul; interfaz.corMultiIII = vermello;

        // The controls canvas starts inactive; its music loops and plays on awake, so it sounds
        // only once the canvas is shown.
        GameObject controis = interfaz.canvasControis = Obx("canvasControis", 0, false);
        interfaz.canvasControisAnim = controis.AddComponent<Animator>();
        interfaz.musicaCanvasControis = Construtor.Son("musicaCanvasControis", 60f, true, true, controis);
        interfaz.textoControis = Texto("textoControis", controis);
        interfaz.animTextoControis = interfaz.textoControis.gameObject.AddComponent<Animator>();
        interfaz.metrosIniciaisText = Texto("metrosIniciaisText", controis);
        interfaz.metrosIniciaisTextS = Texto("metrosIniciaisTextS", controis);
        interfaz.ventolinInicioImaxe = Imaxe("ventolinInicioImaxe", controis);
        interfaz.guitarraInicioImaxe = Imaxe("guitarraInicioImaxe", controis);
        // Nine entries each, one for each of the nine cart kinds.
        interfaz.carrilanaInicioImaxe = Lista("carrilanaInicioImaxe", 9, n => Obx(n, 0, true, controis));
        interfaz.reforzoInicioImaxe = Lista("reforzoInicioImaxe", 9, n => Imaxe(n, controis));
        // Ventolin and guitar start in the grey used for inactive images.
        interfaz.ventolinInicioImaxe.color = interfaz.guitarraInicioImaxe.color = gris;

        // The gameplay canvas starts hidden, and recordsGameplayText is left as an empty list.
        GameObject ui = interfaz.canvasUI = Obx("canvasUI", 0, false);
        interfaz.metrosText = Texto("metrosText", ui);
        interfaz.metrosSText = Texto("metrosSText", ui);
        interfaz.puntosText = Texto("puntosText", ui);
        interfaz.puntosSText = Texto("puntosSText", ui);
        interfaz.puntosOperacionText = Texto("puntosOperacionText", ui);
        interfaz.puntosOperacionTextS = Texto("puntosOperacionTextS", ui);
        interfaz.puntosOperacionTextInvincible = Texto("puntosOperacionTextInvincible", ui);
        interfaz.puntosOperacionTextSInvincible = Texto("puntosOperacionTextSInvincible", ui);
        interfaz.multiplicadorText = Texto("multiplicadorText", ui);
        interfaz.multiplicadorTextS = Texto("multiplicadorTextS", ui);
        interfaz.numeroVentolins = Texto("numeroVentolins", ui);
        interfaz.recordsGameplayText = new List<Text>();
        interfaz.otomanoImaxe = Imaxe("otomanoImaxe", ui);
        interfaz.ventolinImaxe = Imaxe("ventolinImaxe", ui);
        interfaz.guitarraImaxe = Imaxe("guitarraImaxe", ui);
        interfaz.reforzoImaxe = Imaxe("reforzoImaxe", ui);
        // Nine hidden objects, carrilana0 to carrilana8.
        interfaz.carrilana = Lista("carrilana", 9, n => Obx(n, 0, false, ui));
        interfaz.controlInicio = Obx("controlInicio", 0, false, ui);
        interfaz.controlGuitarra = Obx("controlGuitarra", 0, false, ui);
        interfaz.controlSalto = Obx("controlSalto", 0, false, ui);
        interfaz.controlOtomano = Obx("controlOtomano", 0, false, ui);

        // Of the three canvases only this one starts active; its three death messages are active
        // too, while the new-record window and the coins start hidden.
        GameObject final = interfaz.canvasFinal = Obx("canvasFinal");
        interfaz.resultadoText = Texto("resultadoText", final);
        interfaz.morteText = Texto("morteText", final);
        interfaz.recordText = Texto("recordText", final);
        interfaz.reiniciarText = Texto("reiniciarText", final);
        interfaz.cunetaMorte = Obx("cunetaMorte", 0, true, final);
        interfaz.obsChanMorte = Obx("obsChanMorte", 0, true, final);
        interfaz.obsAereoMorte = Obx("obsAereoMorte", 0, true, final);
        interfaz.novoRecordVenta = Obx("novoRecordVenta", 0, false, final);
        interfaz.moedasRecord = Lista("moedasRecord", 3, n => Obx(n, 0, false, final));
        interfaz.record = new List<float> { 0, 0, 0 };
    }
}
