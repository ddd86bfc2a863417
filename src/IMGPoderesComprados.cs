/*
 * Every frame, reads the bought level of the fire, ice and lightning powers from preferences and
 * enables that many of the four level images for each power. The images are looked up by name each
 * frame in RecogerImgNivelesPoder, which runs before MostrarComprados so the arrays are filled
 * when they are read.
 */
using UnityEngine;
using UnityEngine.UI;

public class IMGPoderesComprados : MonoBehaviour
{
    private int nFuego;
    private int nHielo;
    private int nRayo;

    private Image[] imgNivelesFuego;
    private Image[] imgNivelesHielo;
    private Image[] imgNivelesRayo;

    private Image imgPrueba;

    private void Update()
    {
        RecogerImgNivelesPoder();
        MostrarComprados();
    }

    private void RecogerImgNivelesPoder()
    {
        nFuego = PlayerPrefs.GetInt("PoderFuego", 0);
        nHielo = PlayerPrefs.GetInt("PoderHielo", 0);
        nRayo = PlayerPrefs.GetInt("PoderRayo", 0);

        // Each array holds the level 1 to 4 images in order, so index 0 is level 1.
        imgNivelesFuego = new Image[] { GameObject.Find("Fuego1").GetComponent<Image>(), GameObject.Find("Fuego2").GetComponent<Image>(), GameObject.Find("Fuego3").GetComponent<Image>(), GameObject.Find("Fuego4").GetComponent<Image>() };
        imgNivelesHielo = new Image[] { GameObject.Find("Hielo1").GetComponent<Image>(), GameObject.Find("Hielo2").GetComponent<Image>(), GameObject.Find("Hielo3").GetComponent<Image>(), GameObject.Find("Hielo4").GetComponent<Image>() };
        imgNivelesRayo = new Image[] { GameObject.Find("Rayo1").GetComponent<Image>(), GameObject.Find("Rayo2").GetComponent<Image>(), GameObject.Find("Rayo3").GetComponent<Image>(), GameObject.Find("Rayo4").GetComponent<Image>() };
    }

    private void MostrarComprados()
    {
        // A level of 2 enables Fuego1 and Fuego2; images are only switched on here, never off.
        for (int x = 0; x < nFuego; x++)
        {
            imgNivelesFuego[x].enabled = true;
        }
        for (int y = 0; y < nHielo; y++)
        {
            imgNivelesHielo[y].enabled = true;
        }
        for (int z = 0; z < nRayo; z++)
        {
            imgNivelesRayo[z].enabled = true;
        }
    }
}
