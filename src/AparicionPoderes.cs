using System.Collections.Generic;
using UnityEngine;

public class AparicionPoderes : MonoBehaviour
{
    private Vector2 pos;
    public GameObject poderRayo;
    public GameObject poderFuego;
    public GameObject poderHielo;
    private GameObject[] poderes;

    private float topBound;
    private float bottomBound;
    private float rightBound;
    private float leftBound;

    private float tiempo;
    private float tiempoOld;

    private bool compradoAlguno;

    private List<GameObject> poderesComprados = new List<GameObject>();

    private void Start()
    {
        compradoAlguno = false;
        RangoPoderesActivos();
        SetLimitesMapa();
        tiempo = Time.time;
        tiempoOld = tiempo;
        
    }

    private void Update()
    {
        tiempo = Time.time;
        // With no purchased power nothing ever spawns. The list is built once in Start, so
        // purchases made later are seen only after a scene reload.
        if (compradoAlguno)
        {
            Creacion();
        }
    }

    private void Creacion()
    {
        // One power spawns only after more than 12 s since the last one.
        if (tiempo - tiempoOld > 12)                                        // Cada 12 segundos aparece un poder.
        {
            pos.x = Random.Range(leftBound, rightBound);                    // El x va a ser desde el borde izquierdo al derecho.
            pos.y = Random.Range(topBound, bottomBound);                    // El y va entre el borde superior e inferior.

            // The integer Random.Range excludes its maximum, so the index runs from 0 to Count-1.
            // Count is above 0 here because compradoAlguno is true. Each purchased power is
            // equally likely.
            GameObject poderT = Instantiate(poderesComprados[Random.Range(0, poderesComprados.Count)], transform.position, transform.rotation);      // Le insertamos el poder que ha comprado el jugador para que aparezca.

            poderT.transform.localPosition = pos;

            tiempoOld = tiempo;
            
        }
    }

    private void RangoPoderesActivos()                                  // la función verá que poderes esta activados en Pref en la tienda y los que estén activados los mete en una lista
    {
        // A missing key reads as 0, so any level of 1 or more counts as purchased.
        if (PlayerPrefs.GetInt("PoderFuego") > 0)
        {
            poderesComprados.Add(poderFuego);
        }
        if (PlayerPrefs.GetInt("PoderHielo") > 0)
        {
            poderesComprados.Add(poderHielo);
        }
        if (PlayerPrefs.GetInt("PoderRayo") > 0)
        {
            poderesComprados.Add(poderRayo);
        }
        if(poderesComprados.Count > 0)
        {
            compradoAlguno = true;
        }
    }

    private void SetLimitesMapa()                                       // Recoger los limites del mapa 
    {
        // Same margins as ControlNave, so powers land where the ship can reach them.
        topBound = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y-22;
        bottomBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y+7;
        leftBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x+8;
        rightBound = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x-7;
    }
}
