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
        string ficheiro = Path.Combine(Path.GetTempPath(), "carrilanas-proba-" + Path.GetRandomFileName());
        PlayerPrefs.ficheiro = ficheiro;
        Time.timeScale = 1f;
    }

    // Corre a consola coma o xogador, sobre as PlayerPrefs que haxa, e devolve o que imprime
    public static string Xogar(string escea, params string[] ordes)
    {
        StringWriter saida = new StringWriter();
        Consola.Executar(escea, new StringReader(string.Join("\n", ordes)), saida);
        return saida.ToString();
    }

    public static T Comp<T>(string nome) where T : class => Motor.obxectos.First(o => o.name == nome).GetComponent<T>();
    public static GameObject Obx(string nome) => Motor.obxectos.First(o => o.name == nome);
}
