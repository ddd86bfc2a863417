/*
 * Fetches the current player's saved gem count from the server when the component starts, and
 * writes it into the Text found by the name set in textoGemas. The player name comes from the
 * "jugador" preference and is posted as a form field, and a reply that does not parse as an
 * integer leaves the text unchanged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class GetGemas : MonoBehaviour
{
    public string textoGemas;
    public void Start()
    {
        StartCoroutine(GetNumGemas(textoGemas));
    }

    IEnumerator GetNumGemas(string nombreTextoGemas)
    {
        string recogerNombre = PlayerPrefs.GetString("jugador");     											    // Jugador actual
        string postSacarGemas = "http://marcador-nave.example/sacarGemas.php";								// Web para sacar datos
        // The Text is looked up by the name passed in from Start, not by the field itself.
        Text textoGemas = GameObject.Find(nombreTextoGemas).GetComponent<Text>();


        WWWForm form = new WWWForm();
        form.AddField("jugador", recogerNombre);
        using UnityWebRequest www = UnityWebRequest.Post(postSacarGemas, form);
        yield return www.Send();

        int gemas;
        if (!int.TryParse(www.downloadHandler.text, out gemas))                                 // Sin conexión el texto llega vacío: no hay gemas que escribir
        {
            yield break;
        }
        EscribirTextos(textoGemas, gemas);
    }

    private void EscribirTextos(Text textoGemas, int gemas)
    {
        textoGemas.text = "" + gemas;
    }
}
