using UnityEngine;

public class NoDestruir : MonoBehaviour
{
    public static NoDestruir estadoMusica;                              // Componente estático para comprobar si el objeto existe o no
    private AudioSource musica;                                         // Recoge el componente del objeto musica

    void Awake()                                                        // Función que se hace antes del Start()
    {
        // The first instance survives scene loads. Copies created when a scene reloads destroy
        // themselves, so only one music player exists.
        if(estadoMusica == null)                                        // Si no existe el componente, te dice que esa es la música principal del juego
        {                                                               // para no duplicate la música.
            estadoMusica = this;                                        // Cuando se invoca el script, se hace referencia a este mismo objeto.
            DontDestroyOnLoad(gameObject);                              // La música no se destruye nunca
        }
        else
        {
            Destroy(gameObject);                                        // Si no es la música principal, se destruye esta para que solo quede la principal.
        }
    }

    private void Start()
    {
        Preferencias();
    }

    private void Preferencias()
    {
        musica = GameObject.Find("Musica").GetComponent<AudioSource>();
        // With no stored choice the default is "encender", so music plays. Only "apagar", written
        // by ApagarEncender, keeps it silent.
        string musicaEncendida = PlayerPrefs.GetString("musica", "encender");
        if (musicaEncendida.Equals("encender"))
        {
            musica.Play();
        }
    }
}
