/*
 * Clears the PuntosExtra preference and keeps the screen awake on start.
 */
using UnityEngine;

public class Controlador : MonoBehaviour
{
    private void Start()
    {
        PlayerPrefs.DeleteKey("PuntosExtra");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
