using UnityEngine;

public class Pausa : MonoBehaviour
{
    private bool activo;          // Para ver si esta en pausa
    public GameObject panel;
    public ControlNave nave;

    private void Update()
    {
        // Repeats every frame while the key is held. The ship is found by type each time.
        // BottonesPausa restores timeScale and movement.
        if (Input.GetKey(KeyCode.Escape))                                               // Cuando se presiona el botón de atrás
        {
            nave = FindObjectOfType(typeof(ControlNave)) as ControlNave;                // Encontrar script del movimiento de la nave,
            nave.enabled = false;                                                       // desactivar movimiento mientras este pausa

            panel.SetActive(true);                                                      // Activar panel de la pausa
            Time.timeScale = 0;                                                         // Parar tiempo

        }
    }
}
