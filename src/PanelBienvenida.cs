using UnityEngine;

public class PanelBienvenida : MonoBehaviour
{
    public GameObject panel;                                                    // Objecto al cual se le hará SetActive
    private void Start()
    {
        string recogerNombre = PlayerPrefs.GetString("jugador", string.Empty);  // Guarda el nombre el usuario con el cual esta jugando.
        // No saved name means no registered player, so the name panel is shown. BotonOK hides it
        // after registering.
        if (recogerNombre.Equals(string.Empty))                                 // Comprueba si esta vacio el nombre de usuario
        {
            panel.SetActive(true);                                              // Si esta vacio saca el panel
        }
    }
}
