// Stand-in for Unity's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform,
// written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destruido;

        /// <summary>
        /// Only this conversion treats a destroyed object as gone, and == null stays a reference
        /// check here, unlike Unity's overloaded ==.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null && !o.destruido;

        public static void Destroy(Object o, float t = 0f) { Motor.Destruir(o, t); }

        public static GameObject Instantiate(GameObject orixinal, Vector3 posicion, Quaternion rotacion)
        {
            GameObject copia = orixinal.Copiar(null);
            copia.name = orixinal.name + "(Clone)";
            copia.transform.position = posicion;
            copia.transform.rotation = rotacion;
            Motor.Rexistrar(copia);
            return copia;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> componentes = new List<Component>();
        internal bool naEscea;

        public GameObject(string nome)
        {
            name = nome;
            transform = new Transform { gameObject = this };
            componentes.Add(transform);
            naEscea = true;
            Motor.obxectos.Add(this);
            Motor.componentes.Add(transform);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool valor)
        {
            if (activeSelf == valor) { return; }
            activeSelf = valor;
            // No OnEnable or OnDisable is sent, which Unity calls on the object's scripts.
            if (!valor) { Motor.PararCorrutinas(this); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            componentes.Add(c);
            if (naEscea) { Motor.componentes.Add(c); }
            return c;
        }

        public T GetComponent<T>() where T : class => componentes.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class =>
            GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            if (!includeInactive && !activeInHierarchy) { return new T[0]; }
            return componentes.OfType<T>()
                .Concat(transform.fillos.SelectMany(f => f.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T GetComponentInParent<T>() where T : class =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public static GameObject Find(string nome) =>
            Motor.obxectos.FirstOrDefault(o => o.name == nome && o.activeInHierarchy);

        internal GameObject Copiar(Transform pai)
        {
            GameObject copia = new GameObject(name) { layer = layer, activeSelf = activeSelf };
            Motor.Prefab(copia);
            copia.transform.localPosition = transform.localPosition;
            copia.transform.rotation = transform.rotation;
            copia.transform.SetParent(pai);
            foreach (Component c in componentes.Where(c => !(c is Transform)))
            {
                Component novo = (Component)Activator.CreateInstance(c.GetType());
                // Fields are copied as they are, so references to the original's own objects and
                // components still point there, while Unity remaps them to the clone.
                foreach (var campo in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                {
                    campo.SetValue(novo, campo.GetValue(c));
                }
                novo.gameObject = copia;
                novo.iniciado = false;
                copia.componentes.Add(novo);
            }
            foreach (Transform fillo in transform.fillos) { fillo.gameObject.Copiar(copia.transform); }
            return copia;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool iniciado;

        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator rutina) => Motor.Comezar(this, rutina);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> fillos = new List<Transform>();

        public Vector3 position
        {
            // World position is just the sum of local positions, and parent rotation is ignored,
            // unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// Local position is kept, so the world position changes, while Unity's SetParent keeps the
        /// world position by default.
        /// </summary>
        public void SetParent(Transform pai)
        {
            parent?.fillos.Remove(this);
            parent = pai;
            pai?.fillos.Add(this);
        }

        internal bool EDescendente(Transform t) => parent != null && (parent == t || parent.EDescendente(t));
    }
}
