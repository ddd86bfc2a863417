// Stand-in del motor Unity: no es el motor. Corre los fotogramas solo cuando el anfitrión lo pide,
// con un paso fijo, y llama a los mensajes de los scripts, sus corrutinas y sus colisiones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Motor
    {
        public const float paso = 0.02f;                                            // Segundos de cada fotograma
        internal static List<GameObject> objetos = new List<GameObject>();          // Objetos de la escena
        internal static int fotograma;
        internal static double tiempoReal;                                          // Avanza aunque el tiempo este parado
        private static HashSet<(CircleCollider2D, CircleCollider2D)> tocandose = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        private static Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        public static List<GameObject> Activos()                                    // Objetos de la escena activos y sin destruir
        {
            return objetos.Where(o => !o.destruido && o.activeInHierarchy).ToList();
        }

        public static void Reiniciar()                                              // Como al abrir la aplicación de nuevo
        {
            objetos.Clear();
            tocandose.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            tiempoReal = 0;
            Random.azar = new System.Random(1);
            Input.acceleration = new Vector3(0, 0, 0);
            Input.teclas.Clear();
            Application.terminada = false;
        }

        public static void Segundos(float segundos)
        {
            for (int x = 0; x < Math.Round(segundos / paso) && !Application.terminada; x++)
            {
                Fotograma();
            }
        }

        public static void Fotograma()
        {
            fotograma++;
            Time.deltaTime = paso * Time.timeScale;
            Time.time += Time.deltaTime;
            tiempoReal += paso;
            foreach (MonoBehaviour m in Scripts())
            {
                if (m.Vivo() && !m.empezado)
                {
                    m.empezado = true;
                    if (Llamar(m, "Start") is IEnumerator rutina)                   // Un Start que devuelve IEnumerator es una corrutina
                    {
                        m.StartCoroutine(rutina);
                    }
                }
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here, after Start and before Update.
                // Unity instead runs it zero or more times per frame on its own fixed timestep.
                Mensaje("FixedUpdate");
                Colisiones();
            }
            Mensaje("Update");
            foreach (MonoBehaviour m in Scripts())
            {
                m.AvanzarCorrutinas();
            }
            objetos.RemoveAll(o => o.destruido);
            SceneManager.CargarPendiente();
        }

        private static List<MonoBehaviour> Scripts()
        {
            return objetos.SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToList();
        }

        private static void Mensaje(string nombre)
        {
            foreach (MonoBehaviour m in Scripts())
            {
                if (m.Vivo() && m.empezado)
                {
                    Llamar(m, nombre);
                }
            }
        }

        /// <summary>
        /// Here, any two enabled circles that begin to overlap send OnCollisionEnter2D to both
        /// objects, with no Rigidbody2D and no trigger check. In Unity, at least one of the two
        /// needs a Rigidbody2D.
        /// </summary>
        private static void Colisiones()                                            // Círculos que empiezan a tocarse en este paso
        {
            List<CircleCollider2D> cols = Activos().SelectMany(o => o.componentes.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            HashSet<(CircleCollider2D, CircleCollider2D)> ahora = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int x = 0; x < cols.Count; x++)
            {
                for (int y = x + 1; y < cols.Count; y++)
                {
                    if (cols[x].Toca(cols[y]))
                    {
                        ahora.Add((cols[x], cols[y]));
                    }
                }
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in ahora.Except(tocandose).ToList())
            {
                if (!a.gameObject.destruido && !b.gameObject.destruido)
                {
                    Avisar(a.gameObject, b.gameObject);
                    Avisar(b.gameObject, a.gameObject);
                }
            }
            tocandose = ahora;
        }

        private static void Avisar(GameObject objeto, GameObject otro)
        {
            foreach (MonoBehaviour m in objeto.componentes.OfType<MonoBehaviour>().ToList())
            {
                Llamar(m, "OnCollisionEnter2D", new Collision2D { gameObject = otro });
            }
        }

        internal static object Llamar(object script, string nombre, params object[] argumentos)    // Llama a un método del script, aunque sea privado
        {
            (Type, string) clave = (script.GetType(), nombre);
            if (!metodos.TryGetValue(clave, out MethodInfo metodo))
            {
                metodo = script.GetType().GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                metodos[clave] = metodo;
            }
            object resultado = null;
            Proteger(() => resultado = metodo?.Invoke(script, argumentos));
            return resultado;
        }

        internal static void Proteger(Action accion)                                // Como en el motor: la excepción se escribe y el juego sigue
        {
            try
            {
                accion();
            }
            catch (Exception e)
            {
                e = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("Excepción en un script: " + e.GetType().Name + ": " + e.Message.Split('\n')[0] + e.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains(".cs:")));
            }
        }
    }

    internal class Corrutina
    {
        public IEnumerator rutina;
        public int fotograma;                                                       // No sigue antes de este fotograma
        public double hasta;                                                        // Ni antes de este tiempo real
        public bool terminada;

        public void Avanzar()
        {
            terminada = true;
            Motor.Proteger(() => terminada = !rutina.MoveNext());
            // Any yielded value other than WaitForSecondsRealtime, such as null or a nested
            // IEnumerator, resumes on the next frame here. Unity waits for a yielded IEnumerator
            // to run to its end.
            fotograma = Motor.fotograma + 1;
            hasta = rutina.Current is WaitForSecondsRealtime espera ? Motor.tiempoReal + espera.segundos : 0;
        }
    }
}
