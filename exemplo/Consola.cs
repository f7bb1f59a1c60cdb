/*
 * Drives the game from text commands and reports, after each one, what changed on screen. A
 * command either holds keys for a number of seconds, run as fixed frames, or runs touch, leave,
 * collision or a public component method on objects found by name. A report first lists the
 * engine's queued event lines, then compares each object's active flag, text and local position
 * before and after the command. The constructor registers the scenes, subscribes to scene loads
 * (which retake the snapshot) and loads the first scene. Pechar must follow, since it removes that
 * static subscription.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// A consola: le as ordes, corre os fotogramas e conta o que cambiou na pantalla
public class Consola
{
    /// <summary>
    /// One object's observed state; posicion is kept only for printing, while changes are detected
    /// on posicionPropia.
    /// </summary>
    struct Estado
    {
        public bool activo;
        public string texto;
        public Vector3 posicion;
        public Vector3 posicionPropia;
    }

    /// <summary>
    /// Snapshot of every object in Motor.obxectos, inactive ones included; texto is null when the
    /// object has no Text.
    /// </summary>
    static Dictionary<GameObject, Estado> Foto() => Motor.obxectos.ToDictionary(o => o, o => new Estado
    {
        activo = o.activeSelf,
        texto = o.GetComponent<Text>()?.text,
        posicion = o.transform.position,
        posicionPropia = o.transform.localPosition
    });

    /// <summary>
    /// Stays null until Motor raises aoCargarEscea, which is how Executar tells that the scene was
    /// not built.
    /// </summary>
    Dictionary<GameObject, Estado> foto;

    // Constrúe a escea pedida; sen ela, só conta "non hai"
    public Consola(string escea)
    {
        Esceas.Rexistrar();
        // Motor is static, so a quit left over from an earlier console would otherwise close this
        // one at once.
        Motor.sair = false;
        // Subscribing before the load lets the first load take the starting snapshot.
        Motor.aoCargarEscea += AoCargar;
        Motor.CargarEscea(escea);
        // Drops the starting scene's load announcement, so only later scene changes, such as
        // "escea Records", reach a report.
        Motor.sucesos.Remove("escea " + escea);
    }

    void AoCargar() { foto = Foto(); }

    /// <summary>
    /// False before the first snapshot and after the game asks to quit.
    /// </summary>
    public bool Aberta => foto != null && !Motor.sair;

    // Unha orde e o seu informe: o que cambiou, unha liña cada cousa
    public List<string> Orde(string liña)
    {
        // Repeated spaces are dropped; a line of only spaces runs nothing but still returns the
        // pending events and changes.
        string[] partes = liña.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (partes.Length > 0) { Executar(partes); }
        // A repeated event line is kept once, in first-seen order, ahead of the state differences.
        List<string> informe = Motor.sucesos.Distinct().ToList();
        Motor.sucesos.Clear();
        // If a scene loaded during the command, AoCargar has already replaced foto, so agora
        // matches it and the report holds only event lines such as "escea Records".
        Dictionary<GameObject, Estado> agora = Foto();
        // An object that left the list is reported only if it was active before.
        foreach (var par in foto.Where(p => p.Value.activo && !agora.ContainsKey(p.Key)))
        {
            informe.Add("inactivo " + par.Key.name);
        }
        foreach (var par in agora)
        {
            string nome = par.Key.name;
            // Objects that appeared during the command, such as a spawned clone, are reported only
            // when active.
            if (!foto.TryGetValue(par.Key, out Estado antes))
            {
                if (par.Value.activo) { informe.Add("activo " + nome); }
                continue;
            }
            if (antes.activo != par.Value.activo) { informe.Add((par.Value.activo ? "activo " : "inactivo ") + nome); }
            // Newlines are escaped so each change stays one output line, e.g. "CONTROIS\nÓ
            // COMEZO".
            if (antes.texto != par.Value.texto) { informe.Add("texto " + nome + ": " + par.Value.texto.Replace("\n", "\\n")); }
            // Only local positions are compared, so a moving parent gives no line for its
            // children; the printed value is the world position.
            if (!antes.posicionPropia.Equals(par.Value.posicionPropia)) { informe.Add("posición " + nome + ": " + par.Value.posicion); }
        }
        foto = agora;
        return informe;
    }

    public void Pechar() { Motor.aoCargarEscea -= AoCargar; }

    /// <summary>
    /// Each report is followed by an empty line, so an empty report prints only that line; after
    /// the last report comes one "gardado" line per saved preference.
    /// </summary>
    public static void Executar(string escea, TextReader entrada, TextWriter saida)
    {
        Consola consola = new Consola(escea);
        try
        {
            // With no scene built, the last event is its "non hai" line.
            if (consola.foto == null) { saida.WriteLine(Motor.sucesos.Last()); return; }
            string liña;
            // Aberta is checked before each read, so once the game quits the remaining input lines
            // never run.
            while (consola.Aberta && (liña = entrada.ReadLine()) != null)
            {
                // Blank lines give no report and no separator.
                if (liña.Trim() == "") { continue; }
                foreach (string l in consola.Orde(liña)) { saida.WriteLine(l); }
                saida.WriteLine();
            }
            foreach (string g in PlayerPrefs.Gardados()) { saida.WriteLine("gardado " + g); }
        }
        finally { consola.Pechar(); }
    }

    /// <summary>
    /// Takes the first object with exactly that name, active or not, and logs "non hai" when there
    /// is none.
    /// </summary>
    static GameObject Buscar(string nome)
    {
        GameObject o = Motor.obxectos.FirstOrDefault(x => x.name == nome);
        if (o == null) { Motor.sucesos.Add("non hai " + nome); }
        return o;
    }

    static void Executar(string[] p)
    {
        // A leading number is a wait: the keys after it are held for round(seconds × 50) frames,
        // so 0.1 gives 5 frames and 1.1 gives 55. Invariant culture makes "." the decimal point.
        if (float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float segundos))
        {
            List<KeyCode> teclas = new List<KeyCode>();
            foreach (string t in p.Skip(1))
            {
                // One bad key name aborts the whole command before any frame runs.
                if (Enum.TryParse(t, out KeyCode tecla) && tecla != KeyCode.None) { teclas.Add(tecla); }
                else { Motor.sucesos.Add("non hai " + t); return; }
            }
            Input.Manter(teclas);
            for (int i = 0; i < Math.Round(segundos * 50) && !Motor.sair; i++) { Motor.Fotograma(); }
            // Keys are released afterwards, so a later wait without keys runs with nothing held.
            Input.Manter(new KeyCode[0]);
            return;
        }
        // Other verbs need two names after them; with fewer, the first word is reported as "non
        // hai" and nothing runs.
        if (p.Length < 3) { Motor.sucesos.Add("non hai " + p[0]); return; }
        GameObject a = Buscar(p[1]);
        if (a == null) { return; }
        // premer takes an object, a method name and, as a single argument, all remaining words
        // joined with spaces.
        if (p[0] == "premer") { Premer(a, p[2], string.Join(" ", p.Skip(3))); }
        else
        {
            GameObject b = Buscar(p[2]);
            if (b == null) { return; }
            switch (p[0])
            {
                case "tocar": Motor.Tocar(a, b); break;
                case "deixar": Motor.Deixar(a, b); break;
                case "chocar": Motor.Chocar(a, b); break;
                default: Motor.sucesos.Add("non hai " + p[0]); break;
            }
        }
        // Reached only after a touch, leave, collision or press whose objects were found; waits
        // return before this.
        Motor.Destrucions();
    }

    // Un botón da interface: o método público dun compoñente do obxecto
    static void Premer(GameObject o, string metodo, string argumento)
    {
        // Only components on the object itself count, not those on its children, and disabled ones
        // are included; the first type with a public instance method of that name is used.
        MonoBehaviour mb = o.GetComponentsInChildren<MonoBehaviour>(true)
            .FirstOrDefault(c => c.gameObject == o && c.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.Instance) != null);
        MethodInfo publico = mb?.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.Instance);
        if (publico == null) { Motor.sucesos.Add("non hai " + metodo); return; }
        ParameterInfo[] parametros = publico.GetParameters();
        object[] valores = new object[parametros.Length];
        // Only a one-parameter method receives the argument; in every other case the array is
        // passed with its default entries.
        if (parametros.Length == 1)
        {
            Type tipo = parametros[0].ParameterType;
            // A GameObject parameter is looked up by name, and a missing object cancels the call.
            if (tipo == typeof(GameObject)) { valores[0] = Buscar(argumento); if (valores[0] == null) { return; } }
            else if (tipo == typeof(string)) { valores[0] = argumento; }
            else
            {
                // Other types are converted with invariant culture: "2" becomes 2 for a float,
                // while "dous", or the empty argument of a bare press, fails and is logged as "non
                // hai" plus the argument.
                try { valores[0] = Convert.ChangeType(argumento, tipo, CultureInfo.InvariantCulture); }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { Motor.sucesos.Add("non hai " + argumento); return; }
            }
        }
        Motor.Chamar(mb, metodo, valores);
    }
}
