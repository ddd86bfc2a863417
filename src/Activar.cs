using UnityEngine;

/// <summary>
/// Re-enables the collider and the IAEnemigo component once 1.86 s have passed since Start.
/// </summary>
public class Activar : MonoBehaviour {

    [SerializeField]
    private CircleCollider2D col;

    private IAEnemigo iaEnemigo;
    private float tiempo;
    private float tiempoAntes;

    void Start()
    {
        iaEnemigo = GetComponent<IAEnemigo>();
        tiempo = Time.time;
        tiempoAntes = tiempo;
    }
    private void Update()                   // Cuando pase cierto tiempo se activen los collider con los rayos
    {
        // tiempo stops advancing once the threshold passes, so from then on both components are
        // re-enabled every frame until this script is disabled.
        if(tiempo - tiempoAntes > 1.86)     // El tiempo lo hemos puesto para el primer tiempo en salir
        {
            col.enabled = true;             // Y una vez que ha reaparecido las gemas podamos volver a destruirlas.
            iaEnemigo.enabled = true;       // Y los activa todos a la vez.
        }
        else
        {
            tiempo = Time.time;
        }
    }
}
