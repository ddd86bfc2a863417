using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class BotonOK : MonoBehaviour
{
    private Text textNombre;
    private Text yaExiste;
    private string nombreRecibido;
    public GameObject panel;

    public void OnClick()
    {
        // Started by name, so this string must match the coroutine's method name.
        StartCoroutine("Comprobar");
    }

    IEnumerator Comprobar()
    {
        // Keeps the screen on while the requests are in flight.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        textNombre = GameObject.Find("TextNombre").GetComponent<Text>();                                                // Recoger el inputField del nombre
        yaExiste = GameObject.Find("TextYaExiste").GetComponent<Text>();                                                // Recoger el text el cual solo aparece si coincide el nombre

        string postBuscarNombre = "http://marcador-nave.example/sacarUsuario.php";                              // Para sacar de la BBDD
        string postMeterJugador = "http://marcador-nave.example/meterUsuario.php";                              // Para meter un nuevo jugador en la BBDD
        
        //variables
        string recogerNombre    = textNombre.text;                                                                      // Recogemos el texto que ha escrito el jugador
        // Sends the best score, default 0, so points scored before choosing a name go with the new
        // player.
        int posiblesPuntos      = PlayerPrefs.GetInt("Best", 0);                                                        // Posibles puntos no guardar que ha empezado jugando

        WWWForm form = new WWWForm();                                                                                   // Para mandar a la base de datos
        form.AddField("jugador", recogerNombre);                                                                        // El dato a mandar
        UnityWebRequest www = UnityWebRequest.Post(postBuscarNombre, form);                                              // Web para sacar datos
        yield return www.Send();

        // On a request error the coroutine stops with no message, and the panel stays open.
        if (www.error != null)                                                                                          // Sin conexión no se sabe si el nombre ya existe
        {
            yield break;
        }
        nombreRecibido = www.downloadHandler.text;
        // The comparison ignores case. Any reply other than the typed name, including an empty one
        // for a non-empty name, leads to the insert.
        if (!nombreRecibido.ToLower().Equals(recogerNombre.ToLower()))                                                                       // Si los nombres son distintos
        {
            // The same form is reused, so the insert request also carries the "jugador" field.
            form.AddField("nombre", recogerNombre);                                                                     // Para insertar en la BBDD
            form.AddField("puntos", posiblesPuntos);                                                                    // Añadir las puntos obtenidos
            www = UnityWebRequest.Post(postMeterJugador, form);                                                         // Web para subir datos
            // The preferences below are written whatever the insert request returns.
            yield return www.Send();

            PlayerPrefs.SetString("jugador", recogerNombre);                                                            // Asignar a su perfil el nombre dado
            // A new profile starts with all three power levels at 0, which AparicionPoderes reads
            // as nothing purchased.
            PlayerPrefs.SetInt("PoderFuego", 0);                                                                        // Para asignarle los 3 poderes a valor 0
            PlayerPrefs.SetInt("PoderHielo", 0);
            PlayerPrefs.SetInt("PoderRayo", 0);
            panel.SetActive(false);                                                                                     // SetActive del panel a false para comenzar el juego
        }
        else if (nombreRecibido.Equals(string.Empty))                                                                       // Si no ha introducido nombre
        {
            yaExiste.text = "No has introducido un nombre.";                                                            // Que lo tenga que escribir
        }
        else                                                                                                   // En el caso de que ya exista el usuario se avisa por medio del text
        {
            yaExiste.text = "Ya existe ese nombre de jugador.";
        }
    }
}
