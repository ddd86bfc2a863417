/*
 * Each frame, shows a score of whole seconds since Start plus the saved "PuntosExtra" value,
 * stores a quarter of that score as "gemas", and saves the score as "Best" when it beats the saved
 * best.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Datos : MonoBehaviour 
{
	private Text datos;
	private float tiempoInicio;
	private int tiempoActual;
    private int puntos;
    
	void Start () {
        tiempoInicio = Time.time;
        datos = GetComponent<Text>();
        puntos = PlayerPrefs.GetInt("Best", 0);
    }
	
	void Update () {
        puntos = PlayerPrefs.GetInt("Best", 0);
        //Puntos se ve según el tiempo pasado
        tiempoActual = ((int)(Time.time - tiempoInicio));
		datos.text = "Puntos: " + (tiempoActual + PuntosExtra());
        // Integer division: a score of 13 stores 3 gemas.
        PlayerPrefs.SetInt("gemas", (tiempoActual + PuntosExtra()) / 4);
        if(tiempoActual + PuntosExtra() > puntos) {
            //Se guarda el mejor puntaje
            PlayerPrefs.SetInt("Best", tiempoActual + PuntosExtra());
        }
	}

    private int PuntosExtra() {
        return PlayerPrefs.GetInt("PuntosExtra", 0);
    }
}
