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
        Text textoGemas = GameObject.Find(nombreTextoGemas).GetComponent<Text>();


        WWWForm form = new WWWForm();
        form.AddField("jugador", recogerNombre);
        UnityWebRequest www = UnityWebRequest.Post(postSacarGemas, form);
        yield return www.Send();

        int gemas = int.Parse(www.downloadHandler.text);
        EscribirTextos(textoGemas, gemas);
    }

    private void EscribirTextos(Text textoGemas, int gemas)
    {
        textoGemas.text = "" + gemas;
    }
}
