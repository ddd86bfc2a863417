/*
 * Every frame, sets each of the three cost texts from the saved level of its power: "5", "100",
 * "300" and "600" for levels 0 to 3, and "MAX" at level 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OrganizarCostesMejora : MonoBehaviour
{
    private int nFuego, nHielo, nRayo;
    public Text textoFuego, textoHielo, textoRayo;
    private Image[] fuego;

    public void Update() {
        // Running each frame keeps the texts in step with any change to the saved levels, with no
        // separate refresh call.
        Organizar();
    }

    //Pone en el texto de cada botón el coste de la siguiente mejora según el nivel de cada poder
    private void Organizar() {
        nFuego = PlayerPrefs.GetInt("PoderFuego", 0);
        nHielo = PlayerPrefs.GetInt("PoderHielo", 0);
        nRayo = PlayerPrefs.GetInt("PoderRayo", 0);
        // A level outside 0 to 4 matches no branch and leaves the text as it was.
        if(nFuego.Equals(0)) {
            textoFuego.text = "5";
        } else if(nFuego.Equals(1)) {
            textoFuego.text = "100";
        } else if(nFuego.Equals(2)) {
            textoFuego.text = "300";
        } else if(nFuego.Equals(3)) {
            textoFuego.text = "600";
        } else if(nFuego.Equals(4)) {
            textoFuego.text = "MAX";
        }
        // Same table for hielo, so for example level 2 shows "300".
        if(nHielo.Equals(0)) {
            textoHielo.text = "5";
        } else if(nHielo.Equals(1)) {
            textoHielo.text = "100";
        } else if(nHielo.Equals(2)) {
            textoHielo.text = "300";
        } else if(nHielo.Equals(3)) {
            textoHielo.text = "600";
        } else if(nHielo.Equals(4)) {
            textoHielo.text = "MAX";
        }
        // Same table again for rayo.
        if(nRayo.Equals(0)) {
            textoRayo.text = "5";
        } else if(nRayo.Equals(1)) {
            textoRayo.text = "100";
        } else if(nRayo.Equals(2)) {
            textoRayo.text = "300";
        } else if(nRayo.Equals(3)) {
            textoRayo.text = "600";
        } else if(nRayo.Equals(4)) {
            textoRayo.text = "MAX";
        }
    }
}
