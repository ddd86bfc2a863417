using System.Collections;
using UnityEngine;

public class ColisionPoderes : MonoBehaviour
{
    private Vector3 pos;
    

    /// <summary>
    /// The parameter of OnCollisionEnter2D hides this field there. Congelar uses the field.
    /// </summary>
    public CircleCollider2D col;                            // Para el hielo, en vez de destruir el enemigo se ppara.
    public IAEnemigo iaEnemigo;
    public GameObject HieloEnemigo;
    public Activar activar;
    


    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Rayo") || col.gameObject.tag.Equals("Fuego"))        // comprobar que recibe colisión de rayo o fuego
        {
            // Destroy takes effect at the end of the frame, so the point is recorded either way.
            SumaPunto();        // Comprobado y se suma
            Muerte();           // Comprobado y muere
        }
        if (col.gameObject.tag.Equals("Hielo"))
        {
            // Activar has to be off during the freeze. Otherwise its Update re-enables the
            // collider and AI every frame once its 1.86 s have passed.
            activar.enabled = false;
            // A negative z draws the ice in front of the enemy.
            pos.z = -.8f;                                           // Hielo encima del enemigo
            pos.x = gameObject.transform.position.x;                // Hielo en su posición del enemigo
            pos.y = gameObject.transform.position.y;

            StartCoroutine(Congelar());

        }

    }

    private IEnumerator Congelar()
    {
        GameObject HieloEnemigoPoder = Instantiate(HieloEnemigo, transform.position, transform.rotation);       // Crea en la escena el hielo.
        HieloEnemigoPoder.transform.localPosition = pos;                                                        // Establece el pos del hielo

        col.enabled = false;                                // Desactiva los Colliders
        iaEnemigo.enabled = false;                          // Para que se quede quieto en el momento en el que el hielo le toca

        // Real time, so the freeze lasts 3 s even while timeScale is 0.
        yield return new WaitForSecondsRealtime(3);         // Corrutina y espera en tiempo real(con el millisecond, el yield se iba a los 3 segundos mirando los 
                                                            // la cantidad de veces que parpadea en los milisegundos que están en la función de Update)

        Destroy(HieloEnemigoPoder);                         // Destruimos el hielo

        col.enabled = true;                                 // Volvemos a dar las propiedades del enemigo a true
        iaEnemigo.enabled = true;                           // Para que se muevan
        // Activar is restored last, after the components it would turn on are already on.
        activar.enabled = true;

    }

    private void Muerte()
    {
        Destroy(gameObject);
    }

    private void SumaPunto()
    {
        PlayerPrefs.SetInt("PuntosExtra", PlayerPrefs.GetInt("PuntosExtra", 0)+1);          // Súmale a las gemas de la partida una gema por rayo.
    }
}
