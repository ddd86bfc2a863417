using UnityEngine;

public class DimensionPoderes : MonoBehaviour
{
    public string tipoPoder;            // Recogemos en el Inspector el tipo del poder a utilizar
    private int nivelPoder;             // Recogemos el nivel que tiene el jugador del poder especifico que le hemos pasado

    private void Start()
    {
        // tipoPoder must be a preference key such as "PoderFuego". A missing key reads as 0.
        nivelPoder = PlayerPrefs.GetInt(tipoPoder);             // Nivel del poder recogido en las preferencias
        AjustarPoder();
    }

    private void AjustarPoder()
    {                                                           // Ajustamos el tamaño del poder dependiendo de su nivel
        // The scale grows by 3 per level: 5, 8, 11, 14. Levels outside 1 to 4 keep the prefab's
        // scale.
        if (nivelPoder.Equals(1))
        {
            gameObject.transform.localScale = new Vector3(5, 5, 1);
        }
        else if (nivelPoder.Equals(2))
        {
            gameObject.transform.localScale = new Vector3(8, 8, 1);
        }
        else if (nivelPoder.Equals(3))
        {
            gameObject.transform.localScale = new Vector3(11, 11, 1);
        }
        else if (nivelPoder.Equals(4))
        {
            gameObject.transform.localScale = new Vector3(14, 14, 1);
        }
    }
}
