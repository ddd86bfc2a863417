using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class bestPoints : MonoBehaviour {

    private Text puntos;
    private int best;

    void Start() {
        puntos = GetComponent<Text>();
        //GetInt devuelve el puntaje más alto guardado
        best = PlayerPrefs.GetInt("Best", 0);
    }
    void FixedUpdate() {
        //Best es el puntaje máximo guardado
        puntos.text = "Best: " + best;
    }
}
