using UnityEngine;

public class AparicionEnemigo : MonoBehaviour               // Script para hacer aparecer el enemigo
{
    private Vector2 pos;                                    // x e y de los enemigos
    public GameObject enemigo;

    private float tiempo;                                   // Variables para comprobar tiempos
    private float tiempoOld;
    private float tiempoJuego;

    private float topBound;                                 // Variables para saber los limites de la pantalla
    private float bottomBound;
    private float rightBound;
    private float leftBound;

    private void Start()                                    // Al iniciar se comprueban 
    {
        SetLimitesMapa();
        tiempo = Time.time;             // Dentro de Unity hay una variable llamada Time(Tiempo) y se le puede acceder API Unity.
        tiempoOld = tiempo;
        tiempoJuego = tiempo;
    }

    private void Update()
    {
        tiempo = Time.time;             // El tiempo se actualiza a cada frame
        Creacion();
    }

    private void Creacion()
    {
        // A wave spawns only after more than 3 s since the last one.
        if (tiempo - tiempoOld > 3)                     // Si el tiempo que va actualizando menos el tiempo Old es mayor a 3 haz lo siguiente
        {

            // The wave size is TiempoJuego() + 2, and it is re-evaluated on each iteration. For
            // example, 25 s in gives 2 + 2 = 4 enemies.
            for(int x = 0; x < TiempoJuego() + 2; x++)  // Al Int se le divide entre 10 ya que cada 10 segundos quieres que la variación se haga más veloz.
            {                                           // Le sumamos el valor para que siempre haya al menos 2 enemigos dando la tabarra.
                pos.x = Random.Range(leftBound, rightBound);                    // El x va a ser desde el borde izquierdo al derecho.
                pos.y = Random.Range(topBound, bottomBound);                    // El y va entre el borde superior e inferior.

                // Spawned at this object's transform, then moved. pos is a Vector2, so the
                // assigned z is 0.
                GameObject enemigoT = Instantiate(enemigo, transform.position, transform.rotation);         // Le insertamos el prefab para que se haga aparecer
                enemigoT.transform.localPosition = pos;                                                     // Con la poscición del vector assinado.

                // Resetting inside the loop has the same effect as after it, because tiempo does
                // not change during the loop.
                tiempoOld = tiempo;                                                                         // El tiempoOld va a ser el tiempo actual
            }
        }
    }
    private void SetLimitesMapa()                                       // Recoger los limites del mapa 
    {
        // The same screen margins as ControlNave: 22 units off the top, 7 off the bottom, 8 off
        // the left and 7 off the right, so enemies appear inside the ship's area.
        topBound = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y-22;
        bottomBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y+7;
        leftBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x+8;
        rightBound = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x-7;
    }

    private int TiempoJuego()                       // Función para sacar los minutos que va la partida con la que aumentar el spam de enemigos.
    {                                               // En la práctica son segundos, ya que es más divertido para controlarlo.
        // The cast truncates the elapsed seconds before the integer division. For example, 37.5 s
        // becomes 37 and then 3.
        return (int)(Time.time-tiempoJuego)/10;     // Tiempo del juego, y como devuelve un intervalo los pasamos a int
    }
}
