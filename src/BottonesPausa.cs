using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class BottonesPausa : MonoBehaviour
{
    private Button button;                  // Botones sobre los que se aplicará la acción
    public GameObject panel;                // Panel con los objetos deseados
    private string sceneJugar;              // Escena del juego
    private string sceneMenu;               // Escena del menu
    public ControlNave nave;

    void Start()
    {
        // Start runs when this button first becomes active. From then on the ship stays frozen
        // until a button re-enables it.
        nave = FindObjectOfType(typeof(ControlNave)) as ControlNave;                // Encontrar script del movimiento de la nave,
        nave.enabled = false;                                                       // desactivar movimiento mientras este pausa
        sceneJugar = "Jugar";                                                       // Escena del juego
        // Scenes are loaded by name, so both names must match scenes in the build.
        sceneMenu = "Juego";                                                        // Escena del menu
        button = GetComponent<Button>();                                            // Componente botón
        button.onClick.AddListener(TaskOnClick);                                    // En el evento del click haz la función TaskOnClick
    }

    void TaskOnClick()
    {
        // The action is chosen by the button's tag, which must be one of these four.
        if (button.tag == "Continuar")
        {
            // Time.timeScale is global and outlives scene loads. Restoring it to 1 keeps the game
            // from staying frozen after resuming or loading.
            Time.timeScale = 1;
            panel.SetActive(false);
            nave.enabled = true;
        }
        else if (button.tag == "Reiniciar")
        {
            
            Time.timeScale = 1;
            panel.SetActive(false);
            nave.enabled = true;
            SceneManager.LoadScene(sceneJugar);                                         // Si se presiona reinicio vuelve a la escena del juego
        }
        else if (button.tag.Equals("Menu"))
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(sceneMenu);                                          // Si se presiona al menu vuelve a la escena del Menu
        }
        else if (button.tag == "Salir")
        {
            Application.Quit();                                                         // Si se presiona salir, cierra la aplicación
        }
    }

}
