using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlNave : MonoBehaviour
{
    private GameObject nave;            
    private float angulo;               // Angulo de giro de la nave
    private float ultimoAngulo;         // Variable de apoyo para el Angulo

    private float last_y;

    //Limites de la pantalla y posición
    private Vector2 pos;                // Posición y movimiento
    private float topBound;             // Variables de comprobación de limites arriba
    private float bottomBound;          // Variables de comprobación de limites abajo
    private float rightBound;           // Variables de comprobación de limites derecha
    private float leftBound;            // Variables de comprobación de limites izquierda
    private float dirX;                 // Orientacion X siendo -1 izquierda y 1 derecha
    private float dirY;                 // Orientacion Y siendo -1 abajo y 1 arriba

    // Animaciones
    private Animator anim;              // Recogida de la animación de cada velocidad
    public RuntimeAnimatorController lenta;
    public RuntimeAnimatorController media;
    public RuntimeAnimatorController rapida;
    private RuntimeAnimatorController velNave;

    private void Start()
    {
        // Sets a controller before the first frame.
        CambiarSpriteVelocidad();
        pos = transform.localPosition;
        SetLimitesMapa();
    }

    private void Update()
    {
        // Sideways tilt moves the ship up to 150 units per second on X.
        pos.x += Input.acceleration.x * 150f * Time.deltaTime;                  // Acelerador en el eje X
        // With y = -0.5 and z = -1 the vertical term is -0.5 + 0.5 = 0, so the ship does not drift
        // vertically.
        pos.y += (Input.acceleration.y - Input.acceleration.z/2) * 180f * Time.deltaTime;                  // Acelerador en el eje Y
        // The clamp runs before the position is applied.
        NoSalirse();                                                            // Función para comprobar los limites
        transform.localPosition = pos;                                          // Transformación obtenida
        CambiarSpriteVelocidad();                                               // Cambiar la animacion si tenemos poca o mucha velocidad
        giroNave();                                                             // Giro de la nave
    }

    private void RestartScene()
    {
        SceneManager.LoadScene("Jugar");                                        // Recargar la escena al perder
    }

    private void CambiarSpriteVelocidad()
    {
        // Thresholds: below 23 is slow, 23 to 65 is medium, above 65 is fast. For example, |x| 0.3
        // and vertical term 0.2 give 50, which is medium. The controller is reassigned every
        // frame.
        if (Velocidad() < 23)
        {
            gameObject.GetComponent<Animator>().runtimeAnimatorController = lenta;
        }
        if (Velocidad() >= 23 && Velocidad() <= 65)
        {
            gameObject.GetComponent<Animator>().runtimeAnimatorController = media;
        }
        if (Velocidad() > 65)
        {
            gameObject.GetComponent<Animator>().runtimeAnimatorController = rapida;
        }
    }

    private float Velocidad()
    {
        // Uses the same vertical term as Update, so the animation matches the actual movement
        // input.
        return (System.Math.Abs(Input.acceleration.x) + System.Math.Abs(Input.acceleration.y - Input.acceleration.z / 2)) * 100f;
    }


    private void giroNave()
    {
        float x_move = -Input.acceleration.x;
        float y_move = Input.acceleration.y - Input.acceleration.z / 2;

        // A dead zone on the squared tilt: the tilt must exceed about 0.045 before the ship turns,
        // so it doesn't jitter when held still.
        if (x_move*x_move + y_move*y_move > 0.002)                                              // Si estamos moviendo el movil un poco en algun eje
        {
            // Lerp with t = 1 returns the target, so the rotation snaps. The radians are scaled by
            // 60, not by 180/π. For example, a full right tilt gives atan2(-1, 0) × 60 ≈ -94.2°.
            Vector3 newRotation = Vector3.Lerp(transform.rotation.eulerAngles,new Vector3(0, 0, (float)(60 * System.Math.Atan2(x_move, y_move))), 1f);     // Variable nuevo para girar
            transform.rotation = Quaternion.Euler(newRotation);                                 // Rotacion nueva con la variable de newRotation
        }
    }

    private void SetLimitesMapa()                                                               // Recogida de las variables del mapa
    {
        // Margins in world units: 22 off the top, 7 off the bottom, 8 off the left and 7 off the
        // right.
        topBound = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y-22;
        bottomBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y+7;
        leftBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x+8;
        rightBound = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x-7;
    }

    private void NoSalirse()                                                                    // Comprobar que no salimos del mapa
    {
        if (pos.y > topBound)
        {
            pos.y = topBound;
            transform.localPosition = pos;                                                     // Transfomarlo para que no salga
        }
        if (pos.y < bottomBound)
        {
            pos.y = bottomBound;
            transform.localPosition = pos;
        }
        if (pos.x < leftBound)
        {
            pos.x = leftBound;
            transform.localPosition = pos;
        }
        if (pos.x > rightBound)
        {
            pos.x = rightBound;
            transform.localPosition = pos;
        }
    }
}
