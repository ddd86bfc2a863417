using UnityEngine;

public class ApagarEncender : MonoBehaviour
{
    private AudioSource musica;                     // Recoge el componente del objeto musica
    private void Start()
    {
        // Needs an active object named "Musica" in the scene when Start runs.
        musica = GameObject.Find("Musica").GetComponent<AudioSource>();
    }
    /// <summary>
    /// Toggles the music and stores the choice under "musica". NoDestruir starts playback at launch
    /// only when that key holds "encender".
    /// </summary>
    public void ApagarEncenderMusica()              
    {
        if (musica.isPlaying)                                           // Si el sonido en reproducción
        {
            PlayerPrefs.SetString("musica", "apagar");                  // Seteamos para que al volver atras se quede apagado.
            musica.Stop();                                              // Paramos la musica
        }
        else                                                            // Si el sonido esta parado
        {
            PlayerPrefs.SetString("musica", "encender");                // Seteamos para que al volver atras se quede encendido la música
            musica.Play();                                              // Empezamos a reproducir la música 
        }
    }
}
