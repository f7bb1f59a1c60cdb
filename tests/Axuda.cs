using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// O motor é un só mundo estático: as probas non corren á vez
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Axuda
{
    // Un ficheiro de PlayerPrefs novo para cada proba
    public static void PrefsNovas()
    {
        // Closes the console that Abrir left open before the prefs file is switched.
        consola?.Pechar();
        string ficheiro = Path.Combine(Path.GetTempPath(), "carrilanas-proba-" + Path.GetRandomFileName());
        PlayerPrefs.ficheiro = ficheiro;
        // Static engine state outlives a test, so the time scale is reset here.
        Time.timeScale = 1f;
    }

    // Corre a consola coma o xogador, sobre as PlayerPrefs que haxa, e devolve o que imprime
    public static string Xogar(string escea, params string[] ordes)
    {
        StringWriter saida = new StringWriter();
        Consola.Executar(escea, new StringReader(string.Join("\n", ordes)), saida);
        return saida.ToString();
    }

    static Consola consola;

    // Abre a escea e segue nela orde a orde, deixando que a proba mire e mude o mundo entre ordes
    public static string Abrir(string escea, params string[] ordes)
    {
        consola?.Pechar();
        consola = new Consola(escea);
        return Seguir(ordes);
    }

    /// <summary>
    /// Every order adds one extra newline, so an order that prints nothing shows up as an empty
    /// line in the expectations.
    /// </summary>
    public static string Seguir(params string[] ordes) =>
        string.Concat(ordes.Select(o => string.Concat(consola.Orde(o).Select(l => l + "\n")) + "\n"));

    /// <summary>
    /// First throws if no object has that name.
    /// </summary>
    public static T Comp<T>(string nome) where T : class => Motor.obxectos.First(o => o.name == nome).GetComponent<T>();
    public static GameObject Obx(string nome) => Motor.obxectos.First(o => o.name == nome);

    // A carrilana que CreadorCarrilana escolleu
    public static ControladorPersonaxeUn Personaxe() =>
        Motor.obxectos.Select(o => o.GetComponent<ControladorPersonaxeUn>()).First(c => c != null && c.gameObject.activeSelf);

    /// <summary>
    /// Returns the first active object whose name starts with the given prefix.
    /// </summary>
    public static string Activo(string lista) => Motor.obxectos.First(o => o.name.StartsWith(lista) && o.activeSelf).name;
}
