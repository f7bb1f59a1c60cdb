/*
 * Builds the scene objects that the scene builders wire up: named GameObjects with a layer, an
 * active flag and an optional parent, plus shortcuts that add one component, a box collider, a
 * sound with a blank clip or a virtual camera. Con and Tocable both go through Obx, so name,
 * layer, parent and active state are set in one place. Guardado gives each scene its own save
 * controller, already paired both ways with its Transicions.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

// O que a escea de Unity tería: obxectos con nome, compoñentes e arte en branco
public static class Construtor
{
    public static readonly Color branco = new Color(1, 1, 1), gris = new Color(0.5f, 0.5f, 0.5f), negro = new Color(0, 0, 0),
        vermello = new Color(1, 0, 0), verde = new Color(0, 1, 0), amarelo = new Color(1, 1, 0), azul = new Color(0, 0, 1);

    public static GameObject Obx(string nome, int capa = 0, bool activo = true, GameObject pai = null)
    {
        GameObject o = new GameObject(nome) { layer = capa };
        // A null parent leaves the object at the scene root, because the null-conditional hands
        // null to SetParent.
        o.transform.SetParent(pai?.transform);
        o.SetActive(activo);
        return o;
    }

    /// <summary>
    /// Components made here always sit on layer 0; when a layer is needed, call Obx and then
    /// AddComponent.
    /// </summary>
    public static T Con<T>(string nome, GameObject pai = null, bool activo = true) where T : Component, new() =>
        Obx(nome, 0, activo, pai).AddComponent<T>();

    // Obxecto que se pode tocar: capa e colisor
    public static GameObject Tocable(string nome, int capa, bool activo = true, GameObject pai = null)
    {
        GameObject o = Obx(nome, capa, activo, pai);
        o.AddComponent<BoxCollider>();
        return o;
    }

    // Un son con clip en branco da duración dada
    public static AudioSource Son(string nome, float duracion = 1f, bool bucle = false, bool aoEspertar = false, GameObject pai = null)
    {
        AudioSource son = Con<AudioSource>(nome, pai);
        // The clip carries only a name and a length; the AudioSource class shown counts the sound
        // as playing until that length has passed, unless loop is set.
        son.clip = new AudioClip { name = nome, length = duracion };
        son.loop = bucle;
        son.playOnAwake = aoEspertar;
        return son;
    }

    public static Text Texto(string nome, GameObject pai = null) => Con<Text>(nome, pai);
    public static Image Imaxe(string nome, GameObject pai = null) => Con<Image>(nome, pai);
    public static Animator Animador(string nome, GameObject pai = null, bool activo = true) => Con<Animator>(nome, pai, activo);
    public static CinemachineVirtualCamera Camara(string nome, int prioridade = 10)
    {
        CinemachineVirtualCamera c = Con<CinemachineVirtualCamera>(nome);
        c.Priority = prioridade;
        return c;
    }

    // ControladorGuardado e a súa Transicions, coma en cada escea
    public static ControladorGuardado Guardado()
    {
        ControladorGuardado guardado = Obx("controladorGuardado").AddComponent<ControladorGuardado>();
        guardado.recordList = new List<float> { 0, 0, 0 };
        guardado.logros = new List<bool>();
        GameObject o = Obx("transicions");
        guardado.transicions = o.AddComponent<Transicions>();
        // Transicions lives on its own object with its own Animator and points back to the save
        // controller, so both directions are wired before any scene uses them.
        guardado.transicions.transicionAnimator = o.AddComponent<Animator>();
        guardado.transicions.controladorGuardado = guardado;
        return guardado;
    }

    // Os elementos dunha lista: nome do campo e índice
    public static List<T> Lista<T>(string nome, int n, Func<string, T> crear)
    {
        List<T> lista = new List<T>();
        // Names are the prefix plus the index: Lista("x", 3, f) calls f with x0, x1 and x2, and n
        // of 0 gives an empty list.
        for (int i = 0; i < n; i++) { lista.Add(crear(nome + i)); }
        return lista;
    }
}
