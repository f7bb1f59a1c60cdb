/*
 * Changes scenes after an exit animation, quits on Escape, and shows a panel for the saved
 * startup-controls option. While the panel is open, Return toggles that option and the label is
 * redrawn from PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Transicions : MonoBehaviour
{
    public Animator transicionAnimator;

    public GameObject controis;
    public AudioSource botonSon;
    public Animator btnXogarRecordsAnim;

    public ControladorGuardado controladorGuardado;
    public bool controisBool;

    public bool menuInicio;
    public Text textoControis;
    public Animator animTextoControis;

    public void Start()
    {
        if (menuInicio) { Cursor.visible = false; }
    }
    public void CargarEscea (string escea)
    {
        StartCoroutine(Cargar(escea));
    }

    public IEnumerator Cargar (string escea)
    {
        // The exit transition gets 1.15 seconds to play before the named scene loads.
        transicionAnimator.SetTrigger("Fora");

        yield return new WaitForSeconds(1.15f);

        SceneManager.LoadScene(escea);
    }

    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)) { Application.Quit(); }
        // Return works only while controisBool marks the panel as open.
        if(Input.GetKeyDown(KeyCode.Return) && controisBool) { TextoBotonControis(); }
    }

    public void ControisInicio()
    {
        controis.SetActive(true); controisBool = true;
        // Saved 0 shows CONTROIS, 1 SEN CONTROIS; other values leave the label unchanged.
        if (PlayerPrefs.GetInt("controisInicio") == 0) 
        { textoControis.text = "CONTROIS\nÓ COMEZO"; animTextoControis.SetTrigger("Non"); }
        else if(PlayerPrefs.GetInt("controisInicio") == 1) 
        { textoControis.text = "SEN CONTROIS\nÓ COMEZO"; animTextoControis.SetTrigger("Si"); }
    }
    public void QuitarControisInicio() { controis.SetActive(false); controisBool = false; }
    public void BotonSon() { botonSon.Play(); }
    public void BotonCorrer() { btnXogarRecordsAnim.SetTrigger("Pulsado"); }

    public void TextoBotonControis()
    {
        // The label is read back from PlayerPrefs after this call, so it shows whatever value the
        // call stored.
        controladorGuardado.CambioControisInicio();
        if (PlayerPrefs.GetInt("controisInicio") == 0)
        { textoControis.text = "CONTROIS\nÓ COMEZO"; animTextoControis.SetTrigger("Non"); }
        if (PlayerPrefs.GetInt("controisInicio") == 1)
        { textoControis.text = "SEN CONTROIS\nÓ COMEZO"; animTextoControis.SetTrigger("Si"); }
    }
}
