using UnityEngine;

public class IARayo : MonoBehaviour
{
    private float tiempo;
    private float tiempoOld;
    private float movimiento;
    private float direccion;
    private Vector2 rayo;
    private Vector2 pos;
    private float rightBound;
    private float leftBound;

    private void Start()
    {
        // Only x and y are kept, so z is 0 from the first move.
        rayo.x = transform.localPosition.x;
        rayo.y = transform.localPosition.y;
        
        // No margins, so the ray is removed only after it fully crosses a screen edge.
        leftBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;                         // Recogemos los limites de la pantalla para saber cuando desaparece el rayo.
        rightBound = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

        tiempo = Time.time;
        tiempoOld = Time.time;
        movimiento = 1.2f;                                  // Velocidad del rayo
        VerDireccion();
    }

    void Update()
    {
        tiempo = Time.time;
        // Destroy is deferred, so Movimiento still runs on the frame the ray leaves.
        limites();                                          // Miramos que el rayo no se salga del mapa
        Movimiento();
    }

    private void VerDireccion()
    {
        // The side is fixed once at spawn. Positive x moves left, and x of 0 or less moves right.
        if(rayo.x > 0)                  // Si esta a la derecha, es decir, la X es mayor que 0, la dirección a seguir es izquierda.
        {
            direccion = 1;              // Valor para decidir la dirección del Rayo.
        }
        else                            // Si esta a la izquierda la dirección a seguir es derecha.
        {
            direccion = -1;
        }
    }

    private void Movimiento() // Ya que no persigue, se mueve siempre al lado que salio al aparecer.
    {
        // Si se va a la izquierda, el valor de la X se reduce, por el contrario aumenta si se va hacia la derecha.
        if (tiempo - tiempoOld > .02)
        {
            if (direccion > 0)
            {
                // 1.2 units per step, at most one step per 0.02 s, which is up to 60 units per
                // second of scaled time.
                rayo.x -= movimiento;
                transform.localPosition = rayo;
            }
            else
            {
                rayo.x += movimiento;
                transform.localPosition = rayo;
            }
            tiempoOld = tiempo;
        }
    }

    private void limites()
    {
        pos.x = transform.localPosition.x;
        pos.y = transform.localPosition.y;
        if (pos.x < leftBound)                  // Si nos lo hemos cargado
        {
            Destroy(gameObject);                // Se destruye el rayo
        }
        if (pos.x > rightBound)                 // Si nos lo hemos cargado
        {
            Destroy(gameObject);                // Se destruye el rayo
        }
    }
}
