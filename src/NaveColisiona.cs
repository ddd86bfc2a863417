using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NaveColisiona : MonoBehaviour
{
    private Vector3 pos;
    public GameObject poder;
    public CircleCollider2D col;
    public SpriteRenderer sprite;

    void Start() {
        //Posición del meteorito, con z = 1.17, donde se coloca el poder creado
        pos.z = 1.17f;
        pos.x = transform.position.x;
        pos.y = transform.position.y;
    }

    void OnCollisionEnter2D(Collision2D col) {
        //La colisión es con la nave
        if(col.gameObject.tag=="Nave") {
            StartCoroutine(CrearFuegoHielo());
        }
    }

    //Crea el poder en la posición del meteorito y oculta el meteorito
    //Si el poder no es un rayo, se destruye 2 segundos después
    private IEnumerator CrearFuegoHielo() {
        GameObject PoderClon;
        PoderClon = Instantiate(poder, transform.position, transform.rotation);
        // Replaces the spawn point with the position taken in Start, so a moved meteor drops the
        // power where it started.
        PoderClon.transform.localPosition = pos;
        // Hidden rather than destroyed so the coroutine keeps running.
        col.enabled = false;
        sprite.enabled = false;
        if(poder.tag != "Rayo") {
            // Realtime wait, unaffected by Time.timeScale.
            yield return new WaitForSecondsRealtime(2f);
            Destroy(PoderClon);
        }
        Destroy(this.gameObject, 0f);
    }
}
