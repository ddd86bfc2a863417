using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SacarPuntos : MonoBehaviour
{
    private Text primerJugador;
    private Text segJugador;
    private Text terJugador;

    /// <summary>
    /// Start runs as a coroutine, so the scene loads while the ranking downloads.
    /// </summary>
    private IEnumerator Start()
    {
        // Entering this scene discards the extra points from the last match.
        PlayerPrefs.DeleteKey("PuntosExtra");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        primerJugador   = GameObject.Find("TextPrimerJugador").GetComponent<Text>();                                 // Asignación de textos del    primer lugar
        segJugador      = GameObject.Find("TextSJ").GetComponent<Text>();                                            // Asignación de textos del     segundo lugar
        terJugador      = GameObject.Find("TextTJ").GetComponent<Text>();                                            // Asignación de textos del      tercer lugar

        using WWW www = new WWW("http://marcador-nave.example/sacarPuntos.php");                                // Web para sacar datos
        yield return www;

        // With an empty reply the texts keep their scene values.
        if (www.text.Equals(string.Empty))                                                                           // Sin conexión o sin jugadores no hay datos
        {
            yield break;
        }

        // Drops the trailing separator and splits on ';' into name and points pairs. For example,
        // "a;50;b;40;c;30;" gives 6 fields. Fewer than 6 fields make EscribirTextos throw.
        string[] textoConsulta = www.text.Remove(www.text.Length - 1, 1).Split(';');                                      // Datos de la base de datos sin el último caracter
                                                                                                                     // y diviendo por punto y coma.
                                                                                                                     // Se toman los nombres y posiciones 
        EscribirTextos(textoConsulta);
    }

    private void EscribirTextos(string[] textos)
    {
        // Fields 0/1, 2/3 and 4/5 are the name and points of places 1 to 3.
        primerJugador.text = "1º " + textos[0] + "\n" + textos[1] + "pts";
        segJugador.text = "2º " + textos[2] + "\n" + textos[3] + "pts";
        terJugador.text = "3º " + textos[4] + "\n" + textos[5] + "pts";
    }
}
