using UnityEngine;

public class IAEnemigo : MonoBehaviour
{
    private GameObject jugador;         // Recoger el objeto
    private Vector2 posJugador;         // Recoger posición objeto
    private Vector2 posEnemigo;         // Recoger posición del enemigo
    private Vector2 pos;                // Para recuar su posición cuando rebota con el del lado.
    private float tiempo;
    private float tiempoOld;
    private float movimiento;           // Movimiento de seguimiento del enemigo

    private void Start()
    {
        // Needs an active object named "Nave", or Update throws.
        jugador = GameObject.Find("Nave");                              // Tipificar objeto jugador
        tiempo = Time.time;                                             // Assets de tiempo
        tiempoOld = Time.time;
        movimiento = 0.1f;                                              // Velocidad de persecución.
    }

    private void Update()
    {
        // Positions are read each frame in Update and applied in FixedUpdate. Disabling the
        // component stops both, which is how freezing works.
        posEnemigo = transform.localPosition;                           // Recoger el componente x,y,z del enemigo
        posJugador  = jugador.transform.localPosition;                  // Recoger componente x,y,z del jugador
        tiempo      = Time.time;                                        // Cambio de tiempo y se recarga para que pueda funcionar
    }

    private void FixedUpdate()
    {
        PerseguirJugador();
    }

    private void PerseguirJugador()                                     // Cálculo de persecución.
    {
        // Time.time is scaled, so enemies stop at timeScale 0. At most one step happens per 0.02
        // s, which is up to 5 units per second per axis.
        if (tiempo - tiempoOld > 0.02)                                  // Si el tiempo actual menos el anterior es mayor que 0.02, se calcula la condicion.
        {
            // Si la X del enemigo es mayor que la X del jugador siguelo
            if (posEnemigo.x > posJugador.x)
            {
                // Each axis moves 0.1 toward the player on its own, so the path is diagonal until
                // one axis lines up.
                posEnemigo.x -= movimiento;                             // Quités la velocidad
            }
            else
            {
                // On an exact match the step still goes +0.1, so the enemy oscillates around the
                // player's coordinate.
                posEnemigo.x += movimiento;                             // Si no, añade la velocidad
            }

            // Si la Y del enemigo es mayor que la Y del jugador haz lo siguiente
            if (posEnemigo.y > posJugador.y)
            {
                posEnemigo.y -= movimiento;                             // Quités la velocidad
            }
            else
            {
                posEnemigo.y += movimiento;                             // Si no, añade la velocidad
            }
            transform.localPosition = posEnemigo;

            tiempoOld = tiempo;                                         // El tiempoOld va a ser el actual para volver a calcular si se cumple
        }
    }
}
