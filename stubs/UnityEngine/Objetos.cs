// Stand-in del motor Unity: los objetos de la escena, sus componentes y los scripts (MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be cloned here, and passing a component throws
        /// InvalidCastException. Unity clones that component's whole object and returns the copied
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)((GameObject)(Object)original).Clonar(position, rotation);
        }

        /// <summary>
        /// The delay t is ignored and destruction happens at once, whereas Unity waits t seconds.
        /// Passing a component throws InvalidCastException, whereas Unity removes just that
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)                         // Desde ahora ni se encuentra ni se actualiza
        {
            ((GameObject)obj).Destruir();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).persistente = true;
        }

        public static Object FindObjectOfType(Type type)                            // También scripts desactivados
        {
            return Motor.Activos().SelectMany(o => o.componentes).FirstOrDefault(type.IsInstanceOfType);
        }

        internal Object Copiar()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> componentes = new List<Component>();
        internal List<GameObject> hijos = new List<GameObject>();
        internal GameObject padre;
        internal bool destruido, persistente, prefab;

        public GameObject(string name, GameObject padre = null, bool prefab = false)    // Un prefab es una plantilla fuera de la escena
        {
            this.name = name;
            this.padre = padre;
            this.prefab = prefab || (padre != null && padre.prefab);
            transform = new Transform { gameObject = this };
            padre?.hijos.Add(this);
            if (!this.prefab)
            {
                Motor.objetos.Add(this);
            }
        }

        public bool activeInHierarchy => activeSelf && (padre == null || padre.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Motor.Activos().FirstOrDefault(o => o.name == name);
        }

        public T GetComponent<T>()
        {
            return componentes.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T componente = new T { gameObject = this };
            componentes.Add(componente);
            Despertar();
            return componente;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Despertar();
        }

        /// <summary>
        /// Only Awake is sent here; OnEnable and OnDisable never are. Unity sends OnEnable after
        /// Awake and again on each activation.
        /// </summary>
        private void Despertar()                                                    // Awake de los scripts que aún no lo tuvieron
        {
            if (prefab || destruido || !activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour m in componentes.OfType<MonoBehaviour>().Where(m => !m.despierto).ToList())
            {
                m.despierto = true;
                Motor.Llamar(m, "Awake");
            }
            hijos.ForEach(h => h.Despertar());
        }

        internal void Destruir()
        {
            destruido = true;
            hijos.ForEach(h => h.Destruir());
        }

        internal GameObject Clonar(Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> copias = new Dictionary<object, object>();
            GameObject clon = Copia(null, copias);
            clon.name = name + "(Clone)";
            clon.transform.position = position;
            clon.transform.rotation = rotation;
            foreach (Component c in copias.Values.OfType<Component>())              // Lo que apuntaba al prefab apunta al clon
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo campo in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (campo.GetValue(c) is object valor && copias.TryGetValue(valor, out object copia))
                        {
                            campo.SetValue(c, copia);
                        }
                    }
                }
            }
            clon.Despertar();
            return clon;
        }

        private GameObject Copia(GameObject padreCopia, Dictionary<object, object> copias)
        {
            GameObject copia = new GameObject(name, padreCopia) { tag = tag, activeSelf = activeSelf };
            copias[this] = copia;
            copias[transform] = copia.transform;
            copia.transform.localPosition = transform.localPosition;
            copia.transform.localScale = transform.localScale;
            foreach (Component c in componentes)
            {
                // MemberwiseClone makes the prefab and the clone share any lists and arrays held
                // in script fields. Unity's Instantiate gives each clone its own copies of
                // serialized collections.
                Component nuevo = (Component)c.Copiar();
                nuevo.gameObject = copia;
                if (nuevo is MonoBehaviour m)
                {
                    m.despierto = m.empezado = false;
                    m.corrutinas = new List<Corrutina>();
                }
                copias[c] = nuevo;
                copia.componentes.Add(nuevo);
            }
            hijos.ForEach(h => h.Copia(copia, copias));
            return copia;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 position { get => localPosition; set => localPosition = value; }    // Sin jerarquía de posiciones
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool despierto, empezado;
        internal List<Corrutina> corrutinas = new List<Corrutina>();

        internal bool Vivo()
        {
            return enabled && !gameObject.destruido && gameObject.activeInHierarchy;
        }

        public void StartCoroutine(IEnumerator routine)                            // Corre hasta el primer yield
        {
            Corrutina c = new Corrutina { rutina = routine };
            corrutinas.Add(c);
            c.Avanzar();
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Motor.Llamar(this, methodName));
        }

        public void StartCoroutine(string methodName, object value)
        {
            StartCoroutine((IEnumerator)Motor.Llamar(this, methodName, value));
        }

        internal void AvanzarCorrutinas()                                           // Acaba con su objeto destruido o desactivado
        {
            foreach (Corrutina c in corrutinas.ToList())
            {
                if (gameObject.destruido || !gameObject.activeInHierarchy)
                {
                    c.terminada = true;
                }
                else if (Motor.fotograma >= c.fotograma && Motor.tiempoReal + 1e-6 >= c.hasta)
                {
                    c.Avanzar();
                }
            }
            corrutinas.RemoveAll(c => c.terminada);
        }
    }

    public class AudioSource : Behaviour                                            // Sin sonido: solo si suena o no
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class SpriteRenderer : Behaviour
    {
    }

    public class CircleCollider2D : Behaviour
    {
        public float radius = 0.5f;

        internal bool Toca(CircleCollider2D otro)                                   // El radio va por la escala del objeto
        {
            float dx = transform.position.x - otro.transform.position.x;
            float dy = transform.position.y - otro.transform.position.y;
            // Only this object's own x scale counts here. Unity scales the radius by the larger
            // absolute x or y of the world scale, which includes the parents.
            float r = radius * Math.Abs(transform.localScale.x) + otro.radius * Math.Abs(otro.transform.localScale.x);
            return dx * dx + dy * dy < r * r;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class SerializeField : Attribute
    {
    }

    public class WaitForSecondsRealtime
    {
        internal float segundos;

        public WaitForSecondsRealtime(float time)
        {
            segundos = time;
        }
    }
}
