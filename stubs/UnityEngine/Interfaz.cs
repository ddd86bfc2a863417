// Stand-in del motor Unity: interfaz (UI), eventos, escenas y peticiones web de los scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();                               // El anfitrión hace el clic con Invoke
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> acciones = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            acciones.Add(call);
        }

        public void Invoke()
        {
            acciones.ToList().ForEach(a => Motor.Proteger(() => a()));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Dictionary<string, Action> escenas = new Dictionary<string, Action>();
        private static string activa, pendiente;

        public static void Registrar(string nombre, Action construir)              // El anfitrión dice cómo se construye cada escena
        {
            escenas[nombre] = construir;
        }

        public static void LoadScene(string sceneName)                             // Se cambia al final del fotograma
        {
            pendiente = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activa };
        }

        internal static void CargarPendiente()
        {
            if (pendiente == null)
            {
                return;
            }
            Motor.objetos.Where(o => !o.persistente).ToList().ForEach(o => o.Destruir());
            Motor.objetos.RemoveAll(o => o.destruido);
            activa = pendiente;
            pendiente = null;
            // A name with no registered builder throws KeyNotFoundException here, after the old
            // scene's objects are already destroyed. Unity instead logs an error and keeps the
            // current scene.
            escenas[activa]();
        }
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            campos.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public class WWW : IDisposable                                                  // GET; la corrutina sigue con la respuesta ya dentro
    {
        public string text;

        public void Dispose()
        {
        }

        public WWW(string url)
        {
            text = Networking.UnityWebRequest.Pedir(new HttpRequestMessage(HttpMethod.Get, url), out _);
        }
    }

    public class AsyncOperation
    {
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable                                      // Por el proxy por defecto de HttpClient (http_proxy)
    {
        private static readonly HttpClient cliente = new HttpClient();
        private HttpRequestMessage peticion;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public string error;                                                        // Null si la petición llegó

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest { peticion = new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formData.campos) } };
        }

        public AsyncOperation Send()                                                // Espera la respuesta, así las partidas se repiten igual
        {
            downloadHandler.text = Pedir(peticion, out error);
            return new AsyncOperation();
        }

        public void Dispose()
        {
            peticion.Dispose();
        }

        internal static string Pedir(HttpRequestMessage peticion, out string error)   // Como en el motor, un fallo de red no lanza: deja el texto vacío
        {
            error = null;
            try
            {
                using HttpResponseMessage respuesta = cliente.Send(peticion);
                return new StreamReader(respuesta.Content.ReadAsStream()).ReadToEnd();
            }
            catch (HttpRequestException e)
            {
                error = e.Message;
                return "";
            }
        }
    }

    public class DownloadHandler
    {
        public string text;
    }
}
