using UnityEngine;
using System.Collections;
using UnityEngine.Networking;


public class Colision : MonoBehaviour
{
    public GameObject panel;

    private void OnCollisionEnter2D(Collision2D col)                                        // La función recoge la colisión cuando colisiona con algo
    {
        // Touching an "Enemigo" uploads the score and gems, freezes time and shows the game-over
        // panel.
        if (col.gameObject.tag == "Enemigo")                                                // col es el objeto con el que colisiona la nave y en este caso su etiqueta es "Enemigo"
        {
            // Coroutines started here keep running at timeScale 0, because they wait on requests
            // and not on scaled time.
            StartCoroutine(ActualizarPuntos());                                                       // Este es el script del que se encuentran los puntos.
            // Started by name with one argument, the gem count read from the "gemas" preference.
            StartCoroutine("SetNumGemas", PlayerPrefs.GetInt("gemas"));                         // Coger el numero de gemas obtenidas durante la partida y sumarlo a las anteriores
            Time.timeScale = 0;                                                             // Al colisionar detenemos el tiempo. (Le metemos 0 a la variable Time Scale)
            panel.SetActive(true);                                                          // Mostramos el panel de GameOver con los datos obtenidos
        }
    }

    private IEnumerator ActualizarPuntos()                                                                  // Corutina para actualizar la base de datos
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        string postMeterPuntos = "http://marcador-nave.example/meterPuntos.php";    // El enlace de la base de datos donde compara los datos para meteros (UPDATE)
        // DATOS A PASAR
        string jugador = PlayerPrefs.GetString("jugador");                                  // Nombre del jugador donde se guarda (este valor se le recoge al tocar OK)
        // A missing "Best" key is sent as 0.
        int puntosJugador = PlayerPrefs.GetInt("Best");                                     // Recoje los puntos del jugador guardados en un entero.

        WWWForm form = new WWWForm();                                                       // Convierte lo que le mandemos en un formulario
        form.AddField("nombre", jugador);                                                   // Añadir al formulario el jugador.
        form.AddField("puntos", puntosJugador);                                             // Añadir al formulario el puntos.

        UnityWebRequest www = UnityWebRequest.Post(postMeterPuntos, form);                  // Envía los datos(formulario) a el URL para comprobar y meter en la base de datos.
        // The send is not awaited. Yielding the request object resumes on the next frame, and the
        // response is never read.
        www.Send();                              // Envia los datos a la base de datos.

        yield return www;
    }

    private IEnumerator SetNumGemas(int gemas)
    {
        string recogerNombre = PlayerPrefs.GetString("jugador");                                // Jugador actual
        string postMeterGemas = "http://marcador-nave.example/meterGemas.php";          // Web para meter datos
        string postBuscarNombre = "http://marcador-nave.example/sacarGemas.php";        // Web para sacar datos

        WWWForm form = new WWWForm();
        form.AddField("jugador", recogerNombre);
        UnityWebRequest www = UnityWebRequest.Post(postBuscarNombre, form);
        yield return www.Send();

        int gemasGuardadas;
        // The stored total is replaced only after the server's count is read. For example, 40
        // saved plus 5 from this match sends 45.
        if (!int.TryParse(www.downloadHandler.text, out gemasGuardadas))                        // Sin las gemas del servidor no se pisan con las de la partida
        {
            yield break;
        }
        gemas += gemasGuardadas;

        // The reused form still holds "jugador", so the update carries both fields.
        form.AddField("gemas", gemas);
        www = UnityWebRequest.Post(postMeterGemas, form);
        yield return www.Send();
    }
}
