/*
 * Locks the cursor to the centre of the game view at scene start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControladorMenus : MonoBehaviour
{
    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }
}
