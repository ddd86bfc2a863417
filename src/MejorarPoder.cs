/*
 * Buys one level of the power named by tipoPoder, paid with a gem count held on a remote server.
 * Mejorar loads the three saved power levels and then starts the coroutine. The coroutine asks the
 * server for the player's gems and reads the cost from textoCosteMejora. If the power is below
 * level 4 and the gems exceed the cost, it posts the reduced count, shows it in the "TextoGemas"
 * object and raises the saved level by one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class MejorarPoder : MonoBehaviour 
{
    private int nFuego, nHielo, nRayo;
    public string tipoPoder;
    public Text textoCosteMejora;
    private int gemasMejora;
    private Image[] imgNivelesFuego;
    private Image[] imgNivelesHielo;
    private Image[] imgNivelesRayo;
	
    public void Mejorar() {
        nFuego = PlayerPrefs.GetInt("PoderFuego", 0);
        nHielo = PlayerPrefs.GetInt("PoderHielo", 0);
        nRayo = PlayerPrefs.GetInt("PoderRayo", 0);
        StartCoroutine(GetNumGemas());
    }

    private IEnumerator GetNumGemas() {
        string recogerNombre = PlayerPrefs.GetString("jugador");
        string postSacarGemas = "http://marcador-nave.example/sacarGemas.php";
		string postMeterGemas = "http://marcador-nave.example/meterGemas.php";
        Text textoGemas = GameObject.Find("TextoGemas").GetComponent<Text>();
        WWWForm form = new WWWForm();
        form.AddField("jugador", recogerNombre);
        UnityWebRequest www = UnityWebRequest.Post(postSacarGemas, form);
        yield return www.Send();
        int gemas;
        // A reply that is not an integer ends the coroutine with nothing changed.
        if(!int.TryParse(www.downloadHandler.text, out gemas)) {
            yield break;
        }
        if(!textoCosteMejora.text.Equals("MAX")) {
            gemasMejora = int.Parse(textoCosteMejora.text);
        } else {
            // -5 marks a maxed power, and SePuedeMejorar rejects it.
            gemasMejora = -5;
        }
        // The comparison is strict, so with 100 gems a cost of 100 is refused.
        if(SePuedeMejorar() && gemas > gemasMejora) {
			gemas -= gemasMejora;
            // The same form still carries "jugador", so this post sends both fields.
            form.AddField("gemas", gemas);
            www = UnityWebRequest.Post(postMeterGemas, form);
			www.Send();
			www = UnityWebRequest.Post(postSacarGemas, form);
			yield return www.Send();
            EscribirTextos(textoGemas, gemas);
            if(tipoPoder.Equals("fuego")) {
                PlayerPrefs.SetInt("PoderFuego", nFuego + 1);
            } else if (tipoPoder.Equals("hielo")) {
                PlayerPrefs.SetInt("PoderHielo", nHielo + 1);
            } else if (tipoPoder.Equals("rayo")) {
                PlayerPrefs.SetInt("PoderRayo", nRayo + 1);
            }
		}
    }

    private bool SePuedeMejorar() {
        if(!gemasMejora.Equals(-5)) {
            // Levels 0 to 3 can still rise. Level 4, or a tipoPoder other than these three names,
            // returns false.
            if((tipoPoder.Equals("fuego") && nFuego < 4) || (tipoPoder.Equals("hielo") && nHielo < 4) || (tipoPoder.Equals("rayo") && nRayo < 4)) {
                return true;
            }
        }
        return false;
    }

    private void EscribirTextos(Text textoGemas, int gemas) {
		textoGemas.text = gemas.ToString ();
	}
}
