// Stand-in for the Unity engine, written from the scripts' calls: the frame loop (Start, FixedUpdate,
// physics, Update, coroutines, delayed Destroy), the scene's objects, contacts and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        public static readonly List<GameObject> obxectos = new List<GameObject>();
        public static readonly List<Component> componentes = new List<Component>();
        // Liñas do informe que son sucesos: son, animación, erro, escea, saír
        public static readonly List<string> sucesos = new List<string>();
        public static readonly Dictionary<string, Action> esceas = new Dictionary<string, Action>();
        public static event Action aoCargarEscea;
        public static bool sair;
        public static double tempo;
        static string esceaPendente;
        static long fotograma;
        static readonly List<Corrutina> corrutinas = new List<Corrutina>();
        static readonly List<(Object obxecto, double cando)> destrucions = new List<(Object, double)>();
        static readonly List<(GameObject a, GameObject b)> contactos = new List<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        class Corrutina
        {
            public MonoBehaviour dono;
            public IEnumerator rutina;
            public string nome;
            public double retomar;
            public long fotograma;
        }

        public static void PedirEscea(string nome) { esceaPendente = nome; }

        public static void CargarEscea(string nome)
        {
            esceaPendente = null;
            if (!esceas.ContainsKey(nome)) { sucesos.Add("non hai " + nome); return; }
            foreach (GameObject o in obxectos.ToList()) { o.destruido = true; }
            obxectos.Clear(); componentes.Clear(); corrutinas.Clear(); destrucions.Clear(); contactos.Clear();
            esceas[nome]();
            sucesos.Add("escea " + nome);
            aoCargarEscea?.Invoke();
            Iniciar();
        }

        static bool Activo(Component c) => c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        // Start, unha vez, de cada compoñente activo aínda sen iniciar, na orde en que a escea os engadiu
        public static void Iniciar()
        {
            for (int i = 0; i < componentes.Count; i++)
            {
                Component c = componentes[i];
                if (c.iniciado || !Activo(c)) { continue; }
                c.iniciado = true;
                // Sounds with playOnAwake start here, alongside Start, and this loop calls no
                // Awake or OnEnable, which Unity calls when the object is created or enabled.
                if (c is AudioSource son && son.playOnAwake) { son.Play(); }
                if (c is MonoBehaviour mb) { Chamar(mb, "Start"); }
            }
        }

        public static void Fotograma()
        {
            Iniciar();
            // Each frame runs exactly one FixedUpdate and one physics step before Update, while
            // Unity runs as many fixed steps as elapsed time needs, possibly none.
            foreach (MonoBehaviour mb in Iniciados()) { if (Activo(mb)) { Chamar(mb, "FixedUpdate"); } }
            foreach (Rigidbody rb in componentes.OfType<Rigidbody>().ToList())
            {
                // The physics step only applies drag and moves by velocity, with no gravity and no
                // collision detection, unlike Unity's Rigidbody.
                if (!rb.gameObject.activeInHierarchy) { continue; }
                rb.velocity = rb.velocity * Mathf.Clamp01(1f - rb.drag * Time.fixedDeltaTime);
                rb.transform.position = rb.transform.position + rb.velocity * Time.fixedDeltaTime;
            }
            foreach ((GameObject a, GameObject b) in contactos.ToList())
            {
                if (ColliderActivo(a) == null || ColliderActivo(b) == null) { contactos.Remove((a, b)); continue; }
                Enviar(a, "OnTriggerStay", ColliderActivo(b));
                Enviar(b, "OnTriggerStay", ColliderActivo(a));
            }
            foreach (MonoBehaviour mb in Iniciados()) { if (Activo(mb)) { Chamar(mb, "Update"); } }
            foreach (Corrutina c in corrutinas.ToList())
            {
                if (corrutinas.Contains(c) && c.fotograma < fotograma && tempo >= c.retomar - 1e-6) { Seguir(c); }
            }
            tempo += Time.deltaTime;
            Destrucions();
            fotograma++;
            Input.NovoFotograma();
            if (esceaPendente != null) { CargarEscea(esceaPendente); }
        }

        static List<MonoBehaviour> Iniciados() => componentes.OfType<MonoBehaviour>().Where(c => c.iniciado).ToList();

        public static void Destrucions()
        {
            foreach (var d in destrucions.ToList())
            {
                if (tempo >= d.cando - 1e-6) { destrucions.Remove(d); Eliminar(d.obxecto); }
            }
        }

        public static void Destruir(Object o, float t)
        {
            if (o) { destrucions.Add((o, tempo + t)); }
        }

        static void Eliminar(Object o)
        {
            if (!o) { return; }
            // Destroying calls no OnDestroy or OnDisable, which Unity calls on the destroyed
            // scripts.
            o.destruido = true;
            if (o is GameObject go)
            {
                foreach (Transform fillo in go.transform.fillos.ToList()) { Eliminar(fillo.gameObject); }
                foreach (Component c in go.componentes) { c.destruido = true; componentes.Remove(c); }
                go.componentes.Clear();
                obxectos.Remove(go);
                PararCorrutinas(go);
            }
            else if (o is Component c)
            {
                c.gameObject.componentes.Remove(c);
                componentes.Remove(c);
            }
        }

        public static void Rexistrar(GameObject o)
        {
            o.naEscea = true;
            obxectos.Add(o);
            componentes.AddRange(o.componentes);
            foreach (Transform fillo in o.transform.fillos) { Rexistrar(fillo.gameObject); }
        }

        // Un prefab non está na escea: só serve de molde para Instantiate
        public static void Prefab(GameObject o)
        {
            o.naEscea = false;
            obxectos.Remove(o);
            foreach (Component c in o.componentes) { componentes.Remove(c); }
            foreach (Transform fillo in o.transform.fillos) { Prefab(fillo.gameObject); }
        }

        public static void Chamar(MonoBehaviour mb, string nome, params object[] argumentos)
        {
            MethodInfo metodo = Metodo(mb.GetType(), nome);
            if (metodo == null) { return; }
            try { metodo.Invoke(mb, argumentos); }
            catch (TargetInvocationException e) { Erro(mb, nome, e.InnerException); }
        }

        static MethodInfo Metodo(Type tipo, string nome)
        {
            if (!metodos.TryGetValue((tipo, nome), out MethodInfo metodo))
            {
                for (Type t = tipo; t != null && metodo == null; t = t.BaseType)
                {
                    metodo = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == nome);
                }
                metodos[(tipo, nome)] = metodo;
            }
            return metodo;
        }

        public static void Erro(Component c, string nome, Exception e)
        {
            sucesos.Add("erro " + c.gameObject.name + "." + nome + ": " + e.Message);
        }

        public static Coroutine Comezar(MonoBehaviour dono, IEnumerator rutina)
        {
            string nome = rutina.GetType().Name;
            int fin = nome.IndexOf('>');
            Corrutina c = new Corrutina { dono = dono, rutina = rutina, nome = fin > 1 ? nome.Substring(1, fin - 1) : nome };
            corrutinas.Add(c);
            Seguir(c);
            return new Coroutine();
        }

        static void Seguir(Corrutina c)
        {
            bool segue;
            try { segue = c.rutina.MoveNext(); }
            catch (Exception e) { Erro(c.dono, c.nome, e); segue = false; }
            if (!segue) { corrutinas.Remove(c); return; }
            c.fotograma = fotograma;
            // Only WaitForSeconds delays the resume, and any other yielded value, a nested
            // IEnumerator included, waits one frame, whereas Unity runs a yielded IEnumerator to
            // its end first.
            c.retomar = c.rutina.Current is WaitForSeconds w ? tempo + w.segundos : tempo;
        }

        public static void PararCorrutinas(GameObject o)
        {
            corrutinas.RemoveAll(c => c.dono.gameObject == o || c.dono.transform.EDescendente(o.transform));
        }

        public static Collider ColliderActivo(GameObject o)
        {
            if (!o || !o.activeInHierarchy) { return null; }
            return o.componentes.OfType<Collider>().FirstOrDefault(c => c.enabled);
        }

        static void Enviar(GameObject o, string mensaxe, object argumento)
        {
            if (!o.activeInHierarchy) { return; }
            foreach (MonoBehaviour mb in o.componentes.OfType<MonoBehaviour>().ToList()) { Chamar(mb, mensaxe, argumento); }
        }

        // tocar: OnTriggerEnter e OnTriggerStay en cada un; o contacto segue (OnTriggerStay cada paso) ata deixar
        public static void Tocar(GameObject a, GameObject b)
        {
            // Trigger and collision messages come only from calls to Tocar, Deixar and Chocar, not
            // from positions or collider shapes as in Unity's physics.
            Collider ca = ColliderActivo(a), cb = ColliderActivo(b);
            if (ca == null || cb == null) { return; }
            Enviar(a, "OnTriggerEnter", cb); Enviar(b, "OnTriggerEnter", ca);
            Enviar(a, "OnTriggerStay", cb); Enviar(b, "OnTriggerStay", ca);
            if (!contactos.Contains((a, b))) { contactos.Add((a, b)); }
        }

        public static void Deixar(GameObject a, GameObject b)
        {
            contactos.Remove((a, b)); contactos.Remove((b, a));
            Collider ca = ColliderActivo(a), cb = ColliderActivo(b);
            if (ca == null || cb == null) { return; }
            Enviar(a, "OnTriggerExit", cb); Enviar(b, "OnTriggerExit", ca);
        }

        public static void Chocar(GameObject a, GameObject b)
        {
            Collider ca = ColliderActivo(a), cb = ColliderActivo(b);
            if (ca == null || cb == null) { return; }
            Enviar(a, "OnCollisionEnter", new Collision { gameObject = b, collider = cb });
            Enviar(b, "OnCollisionEnter", new Collision { gameObject = a, collider = ca });
        }
    }
}
