// Stand-in del motor Unity: vectores, tiempo, entrada del móvil, pantalla, preferencias y aplicación.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion                                                        // Solo guarda los ángulos
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 acceleration;                                         // La inclinación que pone el anfitrión
        public static readonly HashSet<KeyCode> teclas = new HashSet<KeyCode>();    // Las teclas que tiene pulsadas

        public static bool GetKey(KeyCode key) => teclas.Contains(key);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with a fixed value, so every run draws the same sequence, unlike Unity, which
        /// seeds its generator differently at each start.
        /// </summary>
        internal static System.Random azar = new System.Random(1);

        public static float Range(float min, float max) => min + (float)azar.NextDouble() * (max - min);
        public static int Range(int min, int max) => azar.Next(min, max);
    }

    public static class Screen                                                      // Pantalla fija de móvil
    {
        public static int width = 1080, height = 1920, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class Camera                                                             // El origen del mundo en el centro de la pantalla
    {
        public const float pixelesPorUnidad = 10;
        public static Camera main = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Uses a fixed 10 pixels per unit around the screen centre and ignores camera position
            // and projection, unlike Unity; for example x 1080 gives (1080 - 540) / 10 = 54.
            return new Vector3((position.x - Screen.width / 2f) / pixelesPorUnidad, (position.y - Screen.height / 2f) / pixelesPorUnidad, position.z);
        }
    }

    public static class Application
    {
        public static bool terminada;                                               // Acaba el bucle del juego

        /// <summary>
        /// Only raises the flag, where Unity would close the player.
        /// </summary>
        public static void Quit() => terminada = true;
    }

    public static class PlayerPrefs                                                 // En un archivo de texto, una clave por línea
    {
        public static string archivo = "preferencias.txt";                          // Las pruebas lo apuntan a otro sitio
        private static string leido;
        private static Dictionary<string, string> datos;

        private static Dictionary<string, string> Datos()
        {
            if (leido != archivo)
            {
                leido = archivo;
                datos = File.Exists(archivo) ? File.ReadAllLines(archivo).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
            return datos;
        }

        private static void Guardar()
        {
            File.WriteAllLines(archivo, datos.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Datos().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Datos().GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            if (Datos().GetValueOrDefault(key) != value)                            // Solo escribe si cambia
            {
                datos[key] = value;
                Guardar();
            }
        }

        public static void DeleteKey(string key)
        {
            if (Datos().Remove(key))
            {
                Guardar();
            }
        }
    }
}
