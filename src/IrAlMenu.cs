using UnityEngine;
using UnityEngine.SceneManagement;

public class IrAlMenu : MonoBehaviour
{
    private string escena = "Juego";

    private void Update()
    {
        // GetKey stays true while the key is held, so this fires every frame.
        if (Input.GetKey(KeyCode.Escape))                               // Si se presiona el botón de atrás, vuelve al menu.
        {
            if (SceneManager.GetActiveScene().name.Equals(escena))      // Comprueba que este en la escena de Juego y si el jugador le da sin estar en el juego, sale de la aplicación
            {
                // Execution continues after Quit, so the LoadScene below still runs.
                Application.Quit();
            }
            SceneManager.LoadScene(escena);
        }
    }
    public void CambiarEscena(string scene)                             // Cambiar de escena en la cual te encuentras
    {
        SceneManager.LoadScene(scene);
    }
}
