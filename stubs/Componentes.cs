// Stand-in for Unity's Rigidbody, colliders, AudioSource, Animator, Animation, SpriteRenderer, ParticleSystem,
// WaitForSeconds and HeaderAttribute, written from the scripts' calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public float mass = 1f;

        /// <summary>
        /// The mode is ignored and velocity changes at once by force times fixedDeltaTime over
        /// mass, whereas Unity applies the force at the next physics step and honours each
        /// ForceMode.
        /// </summary>
        public void AddForce(Vector3 forza, ForceMode modo) { velocity = velocity + forza * (Time.fixedDeltaTime / mass); }
        public void MoveRotation(Quaternion rotacion) { transform.rotation = rotacion; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // isPlaying dende Play (ou o atraso de PlayDelayed) ata que pasa a duración do clip, Stop ou Pause
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake;
        double comezo;
        double pausadoEn = -1;
        bool sonando;

        public bool isPlaying => sonando && pausadoEn < 0 && Motor.tempo >= comezo - 1e-6
            && (loop || Motor.tempo - comezo < (clip == null ? 0 : clip.length) - 1e-6);

        public void Play() { PlayDelayed(0); }

        public void PlayDelayed(float atraso)
        {
            sonando = true; pausadoEn = -1; comezo = Motor.tempo + atraso;
            if (atraso <= 0) { Motor.sucesos.Add("son " + gameObject.name); }
            else { AtrasoSon espera = gameObject.AddComponent<AtrasoSon>(); espera.son = this; espera.cando = comezo; }
        }

        public void Stop() { sonando = false; pausadoEn = -1; }

        public void Pause() { if (isPlaying) { pausadoEn = Motor.tempo; } }

        public void UnPause()
        {
            if (sonando && pausadoEn >= 0)
            {
                comezo += Motor.tempo - pausadoEn; pausadoEn = -1;
                Motor.sucesos.Add("son " + gameObject.name);
            }
        }

        internal bool Comeza(double cando) => sonando && pausadoEn < 0 && comezo == cando;
    }

    // Conta "son" cando un PlayDelayed chega á súa hora
    class AtrasoSon : MonoBehaviour
    {
        public AudioSource son;
        public double cando;

        void Update()
        {
            if (!son.Comeza(cando)) { Destroy(this); }
            else if (Motor.tempo + Time.deltaTime >= cando - 1e-6) { Motor.sucesos.Add("son " + son.gameObject.name); Destroy(this); }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// No state machine runs: SetTrigger only logs an event and SetBool and SetFloat just store
        /// values, where Unity's Animator would change state.
        /// </summary>
        public void SetTrigger(string nome) { Motor.sucesos.Add("animación " + gameObject.name + ": " + nome); }
        public void SetBool(string nome, bool valor) { bools[nome] = valor; }
        public void SetFloat(string nome, float valor) { floats[nome] = valor; }
        public float GetFloat(string nome) => floats.TryGetValue(nome, out float v) ? v : 0f;
    }

    public class AnimationState
    {
        public float speed = 1f;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> estados = new Dictionary<string, AnimationState>();

        /// <summary>
        /// Any name yields a state, made on first use, whereas Unity gives null for a clip the
        /// Animation does not hold.
        /// </summary>
        public AnimationState this[string nome] => estados.TryGetValue(nome, out AnimationState e) ? e : estados[nome] = new AnimationState();
        public void Play(string nome) { this[nome].enabled = true; }
        public void Stop(string nome) { this[nome].enabled = false; }
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class WaitForSeconds
    {
        public readonly float segundos;
        public WaitForSeconds(float segundos) { this.segundos = segundos; }
    }

    public class Coroutine { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string texto) { }
    }
}
