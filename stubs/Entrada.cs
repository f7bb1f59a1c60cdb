// Stand-in for Unity's Input, KeyCode, Time, Cursor, Application and PlayerPrefs, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Space, Return, Escape, A, C, D, I, J, K, L, R, S, W, X, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> premidas = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> novas = new HashSet<KeyCode>();

        // As teclas que a consola mantén premidas; as que non o estaban cóntanse como premidas neste fotograma
        public static void Manter(IEnumerable<KeyCode> teclas)
        {
            novas.Clear();
            foreach (KeyCode t in teclas) { if (!premidas.Contains(t)) { novas.Add(t); } }
            premidas.Clear();
            premidas.UnionWith(teclas);
        }

        public static void NovoFotograma() { novas.Clear(); }

        public static bool GetKeyDown(KeyCode tecla) => novas.Contains(tecla);
        public static bool GetKey(KeyCode tecla) => premidas.Contains(tecla);
        /// <summary>
        /// A name that does not parse as one of these keys gives false here, while Unity throws
        /// ArgumentException for an unknown key name.
        /// </summary>
        public static bool GetKey(string nome) => Enum.TryParse(nome, true, out KeyCode tecla) && GetKey(tecla);
        public static bool GetMouseButtonDown(int boton) => GetKeyDown(KeyCode.Mouse0 + boton);

        public static float GetAxis(string eixo)
        {
            // Each axis jumps straight to -1, 0 or 1, clamped when both key pairs are held, with
            // none of the smoothing Unity's GetAxis applies to keys.
            float Eixo(KeyCode menos, KeyCode mais) => (GetKey(mais) ? 1f : 0f) - (GetKey(menos) ? 1f : 0f);
            float Dous(float a, float b) => Math.Clamp(a + b, -1f, 1f);
            switch (eixo)
            {
                case "Horizontal": return Dous(Eixo(KeyCode.A, KeyCode.D), Eixo(KeyCode.LeftArrow, KeyCode.RightArrow));
                case "Vertical": return Dous(Eixo(KeyCode.S, KeyCode.W), Eixo(KeyCode.DownArrow, KeyCode.UpArrow));
                case "DousHorizontal": return Eixo(KeyCode.J, KeyCode.L);
                case "DousVertical": return Eixo(KeyCode.K, KeyCode.I);
                default: throw new ArgumentException("Input Axis " + eixo + " is not setup.");
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// deltaTime is fixed at 0.02 seconds scaled by timeScale, unlike Unity's, which measures
        /// each frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float time => (float)Motor.tempo;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            Motor.sair = true;
            Motor.sucesos.Add("saír");
        }
    }

    // Gardado nun ficheiro de texto simple, unha liña por clave: "int clave valor" ou "float clave valor"
    public static class PlayerPrefs
    {
        static string ficheiroActual;
        static readonly Dictionary<string, int> enteiros = new Dictionary<string, int>();
        static readonly Dictionary<string, float> decimais = new Dictionary<string, float>();

        public static string ficheiro
        {
            get => ficheiroActual ??= Environment.GetEnvironmentVariable("CARRILANAS_PREFS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "carrilanas", "PlayerPrefs.txt");
            set { ficheiroActual = value; Ler(); }
        }

        static void Ler()
        {
            enteiros.Clear(); decimais.Clear();
            if (!File.Exists(ficheiro)) { return; }
            foreach (string[] p in File.ReadAllLines(ficheiro).Select(l => l.Split(' ')).Where(p => p.Length == 3))
            {
                if (p[0] == "int") { enteiros[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture); }
                else { decimais[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture); }
            }
        }

        static void Escribir()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ficheiro)));
            File.WriteAllLines(ficheiro, enteiros.Select(e => "int " + e.Key + " " + e.Value.ToString(CultureInfo.InvariantCulture))
                .Concat(decimais.Select(e => "float " + e.Key + " " + e.Value.ToString("R", CultureInfo.InvariantCulture))));
        }

        static void Cargado() { if (ficheiroActual == null) { ficheiro = ficheiro; } }

        public static int GetInt(string clave, int defecto = 0) { Cargado(); return enteiros.TryGetValue(clave, out int v) ? v : defecto; }
        public static float GetFloat(string clave, float defecto = 0f) { Cargado(); return decimais.TryGetValue(clave, out float v) ? v : defecto; }
        /// <summary>
        /// Each set rewrites the whole file at once, while Unity's PlayerPrefs keep changes in
        /// memory until Save or quit.
        /// </summary>
        public static void SetInt(string clave, int valor) { Cargado(); enteiros[clave] = valor; decimais.Remove(clave); Escribir(); }
        public static void SetFloat(string clave, float valor) { Cargado(); decimais[clave] = valor; enteiros.Remove(clave); Escribir(); }

        // Todo o gardado, por clave: "clave = valor"
        public static IEnumerable<string> Gardados()
        {
            Cargado();
            return enteiros.Select(e => (e.Key, e.Value.ToString(CultureInfo.InvariantCulture)))
                .Concat(decimais.Select(e => (e.Key, e.Value.ToString(CultureInfo.InvariantCulture))))
                .OrderBy(e => e.Key, StringComparer.Ordinal).Select(e => e.Key + " = " + e.Item2);
        }
    }
}
