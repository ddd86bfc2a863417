// Pruebas: una por cada cosa que hace el juego, jugada como lo haría un jugador con el ejemplo,
// y después las ramas de las que dependen. Cada prueba arranca su propio stand-in del marcador
// en un puerto libre, al que el juego llega por el proxy, y usa un archivo de preferencias nuevo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor below runs before every test,
/// while the static proxy is shared by all of them.
/// </summary>
public class PruebasJuego
{
    /// <summary>
    /// Because this one object is installed as HttpClient.DefaultProxy, changing its Address
    /// redirects later requests without installing it again.
    /// </summary>
    private static readonly WebProxy proxy = new WebProxy();

    public PruebasJuego()
    {
        // A new port per test means the server started below begins with an empty player list;
        // servers from earlier tests keep running but no longer receive requests.
        proxy.Address = PuertoLibre();
        HttpClient.DefaultProxy = proxy;
        string[] argumentos = { "--urls", proxy.Address.ToString() };
        // The server's Run blocks, so it gets its own thread; as a background thread it does not
        // keep the test process alive.
        new Thread(() => Assembly.Load("marcador-nave").EntryPoint.Invoke(null, new object[] { argumentos })) { IsBackground = true }.Start();
        // Polls at most 100 times, 100 ms apart, so about 10 seconds; if the server never answers,
        // the loop just ends and later requests fail.
        for (int x = 0; x < 100 && !Responde(); x++)
        {
            Thread.Sleep(100);
        }
        // The PlayerPrefs stub reloads whenever the file name changes, so a new name that does not
        // exist yet starts the test with no stored keys.
        PlayerPrefs.archivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        NoDestruir.estadoMusica = null;                                             // Una aplicación nueva
    }

    private static Uri PuertoLibre()
    {
        // Port 0 lets the system choose a free port; the listener is stopped right away so the
        // server can bind the same port.
        TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
        libre.Start();
        Uri direccion = new Uri("http://127.0.0.1:" + ((IPEndPoint)libre.LocalEndpoint).Port);
        libre.Stop();
        return direccion;
    }

    private static string SinMarcador(Action jugar)                                // Juega sin conexión y devuelve lo que escribió el motor
    {
        // Nothing listens on the new port, so every request to the scoreboard fails; the address
        // is not put back, and callers use this as their last step.
        proxy.Address = PuertoLibre();
        TextWriter consola = Console.Out;
        StringWriter escrito = new StringWriter();
        // Output is captured so callers can check that nothing containing "Excepción" was written;
        // the finally restores the console even if jugar throws.
        Console.SetOut(escrito);
        try
        {
            jugar();
        }
        finally
        {
            Console.SetOut(consola);
        }
        return escrito.ToString();
    }

    private static bool Responde()
    {
        try
        {
            // A refused connection comes out of the blocking Result as an AggregateException,
            // which marks the server as not ready yet.
            Servidor("sacarPuntos.php");
            return true;
        }
        catch (AggregateException)
        {
            return false;
        }
    }

    private static string Servidor(string pagina, params string[] campos)          // campos: nombre, valor, nombre, valor...
    {
        using HttpClient cliente = new HttpClient();
        // The host name stays the scoreboard's; only the proxy decides which local port receives
        // the request.
        string url = "http://marcador-nave.example/" + pagina;
        if (campos.Length == 0)
        {
            return cliente.GetStringAsync(url).Result;
        }
        // Chunk(2) pairs the arguments, so "nombre", "Ana", "puntos", "0" becomes
        // nombre=Ana&puntos=0; an odd count leaves a one-element chunk and c[1] throws.
        FormUrlEncodedContent form = new FormUrlEncodedContent(campos.Chunk(2).Select(c => new KeyValuePair<string, string>(c[0], c[1])));
        // The status code is not checked here, while GetStringAsync in the GET branch throws on a
        // non-success status.
        return cliente.PostAsync(url, form).Result.Content.ReadAsStringAsync().Result;
    }

    private static void Jugador(string nombre, int gemas)
    {
        // Creates the player with 0 points and sets the gems, then stores the name under the key
        // RegistrarUnJugador shows registration filling in, so the game starts with this player
        // registered.
        Servidor("meterUsuario.php", "nombre", nombre, "puntos", "0");
        Servidor("meterGemas.php", "jugador", nombre, "gemas", gemas.ToString());
        PlayerPrefs.SetString("jugador", nombre);
    }

    private static string Texto(string nombre) => GameObject.Find(nombre).GetComponent<Text>().text;
    /// <summary>
    /// Unlike GameObject.Find, which gives one object, this returns every active object with the
    /// name, so duplicates can be counted.
    /// </summary>
    private static List<GameObject> Objetos(string nombre) => Motor.Activos().Where(o => o.name == nombre).ToList();
    private static GameObject Nave() => GameObject.Find("Nave");

    [Fact]
    public void RegistrarUnJugador()
    {
        // Set beforehand so the test can see registration reset it; the default 9 below tells a
        // stored 0 apart from a missing key.
        PlayerPrefs.SetInt("PoderFuego", 3);
        Ejemplo.Empezar("Juego");
        Assert.NotNull(GameObject.Find("PanelBienvenida"));
        Ejemplo.Escribir("TextNombre", "Ana");
        Ejemplo.Tocar("OK");
        Assert.Equal("Ana", PlayerPrefs.GetString("jugador"));
        Assert.Equal(0, PlayerPrefs.GetInt("PoderFuego", 9));
        Assert.Null(GameObject.Find("PanelBienvenida"));
        // The lowercase "ana" checks that the server lookup ignores case.
        Assert.Equal("Ana", Servidor("sacarUsuario.php", "jugador", "ana"));
    }

    [Fact]
    public void RegistrarSinNombreOConUnNombreQueYaExiste()
    {
        Servidor("meterUsuario.php", "nombre", "Ana", "puntos", "0");
        Ejemplo.Empezar("Juego");
        // The first tap has an empty name; the second uses "ANA" against the stored "Ana", so the
        // duplicate check also ignores case.
        Ejemplo.Tocar("OK");
        Assert.Equal("No has introducido un nombre.", Texto("TextYaExiste"));
        Ejemplo.Escribir("TextNombre", "ANA");
        Ejemplo.Tocar("OK");
        Assert.Equal("Ya existe ese nombre de jugador.", Texto("TextYaExiste"));
        Assert.Equal("", PlayerPrefs.GetString("jugador"));
        Assert.NotNull(GameObject.Find("PanelBienvenida"));
    }

    [Fact]
    public void MarcadorDeLosTresMejores()
    {
        Servidor("meterUsuario.php", "nombre", "Ana", "puntos", "5");
        Servidor("meterUsuario.php", "nombre", "Bea", "puntos", "30");
        Servidor("meterUsuario.php", "nombre", "Cid", "puntos", "10");
        // Four players, but sacarPuntos returns only the top three by points: Bea 30, Cid 10, Ana
        // 5; Dan with 1 is left out.
        Servidor("meterUsuario.php", "nombre", "Dan", "puntos", "1");
        Ejemplo.Empezar("Juego");
        Assert.Equal("1º Bea\n30pts", Texto("TextPrimerJugador"));
        Assert.Equal("2º Cid\n10pts", Texto("TextSJ"));
        Assert.Equal("3º Ana\n5pts", Texto("TextTJ"));
    }

    [Fact]
    public void MejorPuntuacion()
    {
        PlayerPrefs.SetInt("Best", 42);
        Ejemplo.Empezar("Juego");
        Assert.Equal("Best: 42", Texto("Best"));
    }

    [Fact]
    public void GemasDelJugador()
    {
        Jugador("Ana", 7);
        Ejemplo.Empezar("Juego");
        Assert.Equal("7", Texto("TextoGemas"));
        // Opening the shop with the scoreboard unreachable must not write an exception.
        Assert.DoesNotContain("Excepción", SinMarcador(() => Ejemplo.Tocar("Tienda")));
    }

    [Fact]
    public void MusicaQueSeApagaYSigueEntreEscenas()
    {
        Ejemplo.Empezar("Juego");
        Assert.True(GameObject.Find("Musica").GetComponent<AudioSource>().isPlaying);
        Ejemplo.Tocar("BotonMusica");
        Assert.Equal("apagar", PlayerPrefs.GetString("musica"));
        Ejemplo.Tocar("Tienda");
        Ejemplo.Atras();
        Assert.Equal("Juego", SceneManager.GetActiveScene().name);
        // Single proves that coming back to Juego did not leave a second music object, and the one
        // left keeps the music off.
        Assert.False(Assert.Single(Objetos("Musica")).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void CambiarDeEscena()
    {
        Ejemplo.Empezar("Juego");
        Ejemplo.Tocar("Tienda");
        Assert.Equal("Tienda", SceneManager.GetActiveScene().name);
        Ejemplo.Atras();
        Assert.Equal("Juego", SceneManager.GetActiveScene().name);
        Assert.False(Application.terminada);
        // A second back press from the main scene quits the application.
        Ejemplo.Atras();
        Assert.True(Application.terminada);
    }

    [Fact]
    public void InclinarMueveLaNaveHastaElBorde()
    {
        Ejemplo.Empezar("Jugar");
        // Full tilt to the right for one second; the asserted 47 is where the ship stops at the
        // edge, not a distance travelled.
        Ejemplo.Inclinar(1, 0, 0);
        Ejemplo.Esperar(1);
        Assert.Equal(47, Nave().transform.position.x);
        Assert.Equal("rapida", Nave().GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.True(Nave().transform.rotation.eulerAngles.z < 0);
    }

    [Fact]
    public void OleadasDeEnemigosQuePersiguen()
    {
        Ejemplo.Empezar("Jugar");
        // At 3.1 s two enemies exist with colliders still off; 1.9 s later, at 5.0 s, the collider
        // is on and the enemy closes in on the ship.
        Ejemplo.Esperar(3.1f);
        List<GameObject> enemigos = Objetos("Enemigo(Clone)");
        Assert.Equal(2, enemigos.Count);
        Assert.False(enemigos[0].GetComponent<CircleCollider2D>().enabled);
        Ejemplo.Esperar(1.9f);
        Assert.True(enemigos[0].GetComponent<CircleCollider2D>().enabled);
        Func<float> distancia = () => Math.Abs(enemigos[0].transform.position.x - Nave().transform.position.x);
        float antes = distancia();
        Ejemplo.Esperar(0.5f);
        Assert.True(distancia() < antes);
    }

    [Fact]
    public void PuntosDeLaPartida()
    {
        PlayerPrefs.SetInt("Best", 3);
        Ejemplo.Empezar("Jugar");
        // Set after the scene has started; the expected 8 counts these 6, and because 8 beats the
        // stored 3 it also becomes the new Best.
        PlayerPrefs.SetInt("PuntosExtra", 6);
        Ejemplo.Esperar(2.4f);
        Assert.Equal("Puntos: 8", Texto("Puntos"));
        Assert.Equal(8, PlayerPrefs.GetInt("Best"));
        Assert.Equal(2, PlayerPrefs.GetInt("gemas"));
    }

    private static void JugarHastaChocar()
    {
        Ejemplo.Empezar("Jugar");
        // At most 120 waits of 0.5 s, so up to 60 seconds of game time, for the end panel; the end
        // also sets timeScale to 0.
        for (int x = 0; x < 120 && GameObject.Find("PanelFin") == null; x++)
        {
            Ejemplo.Esperar(0.5f);
        }
        Assert.NotNull(GameObject.Find("PanelFin"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FinDeLaPartidaAlChocarConUnEnemigo()
    {
        Jugador("Eva", 10);
        JugarHastaChocar();
        // The server's gems are the 10 set up plus the gems earned in the run, and the leaderboard
        // holds only Eva with her best score.
        Assert.Equal((10 + PlayerPrefs.GetInt("gemas")).ToString(), Servidor("sacarGemas.php", "jugador", "Eva"));
        Assert.Equal("Eva;" + PlayerPrefs.GetInt("Best") + ";", Servidor("sacarPuntos.php"));
        // The same run again without a scoreboard must end without writing an exception.
        Assert.DoesNotContain("Excepción", SinMarcador(JugarHastaChocar));
    }

    private static GameObject EsperarMeteorito()                                    // Juega quitando los enemigos hasta que cae un meteorito
    {
        // Steps single frames up to 13 seconds of game time, destroying enemies each frame so the
        // ship survives; a meteor must not appear before 12 seconds, and null means none fell.
        while (Time.time < 13)
        {
            Motor.Fotograma();
            Objetos("Enemigo(Clone)").ForEach(e => UnityEngine.Object.Destroy(e));
            GameObject meteorito = Motor.Activos().FirstOrDefault(o => o.name.StartsWith("Meteorito"));
            if (meteorito != null)
            {
                Assert.True(Time.time > 12);
                return meteorito;
            }
        }
        return null;
    }

    private static GameObject PoderJuntoALaNave(string poder, int nivel)           // La nave toca el meteorito y sale el poder
    {
        // Stores the bought level before the scene starts.
        PlayerPrefs.SetInt("Poder" + poder, nivel);
        Ejemplo.Empezar("Jugar");
        GameObject meteorito = EsperarMeteorito();
        Assert.Equal("Meteorito" + poder + "(Clone)", meteorito.name);
        meteorito.transform.position = new Vector3(5, 0, 0);                        // La nave está en el centro
        Ejemplo.Esperar(0.1f);
        // The power that comes out of the meteor is looked up by its clone name.
        return GameObject.Find(poder + "(Clone)");
    }

    private static GameObject EnemigoActivadoEn(float x)                            // Como lo deja Activar
    {
        // Takes the enemy prefab from the spawner and enables the collider and AI, which start off
        // on spawned enemies, as OleadasDeEnemigosQuePersiguen shows.
        GameObject prefab = ((AparicionEnemigo)UnityEngine.Object.FindObjectOfType(typeof(AparicionEnemigo))).enemigo;
        GameObject enemigo = UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, 0), new Quaternion());
        enemigo.GetComponent<CircleCollider2D>().enabled = true;
        enemigo.GetComponent<IAEnemigo>().enabled = true;
        return enemigo;
    }

    [Fact]
    public void ElFuegoDestruyeUnEnemigo()
    {
        GameObject fuego = PoderJuntoALaNave("Fuego", 2);
        // Level 2 fire is expected at scale 8; within 0.1 s it removes the enemy placed at x 10
        // and gives one extra point, and 2 s later the fire is gone.
        Assert.Equal(8, fuego.transform.localScale.x);
        GameObject enemigo = EnemigoActivadoEn(10);
        Ejemplo.Esperar(0.1f);
        Assert.DoesNotContain(enemigo, Motor.Activos());
        Assert.Equal(1, PlayerPrefs.GetInt("PuntosExtra"));
        Ejemplo.Esperar(2);
        Assert.Null(GameObject.Find("Fuego(Clone)"));
    }

    [Fact]
    public void ElHieloCongelaUnEnemigoTresSegundos()
    {
        PoderJuntoALaNave("Hielo", 1);
        GameObject enemigo = EnemigoActivadoEn(10);
        Ejemplo.Esperar(1);
        Assert.NotNull(GameObject.Find("HieloEnemigo(Clone)"));
        // While frozen the enemy's AI and collider are off and it stays at x 10; after 3.1 s in
        // all the ice is gone and the AI runs again.
        Assert.False(enemigo.GetComponent<IAEnemigo>().enabled);
        Assert.False(enemigo.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(10, enemigo.transform.position.x);
        Ejemplo.Esperar(2.1f);
        Assert.Null(GameObject.Find("HieloEnemigo(Clone)"));
        Assert.True(enemigo.GetComponent<IAEnemigo>().enabled);
    }

    [Fact]
    public void ElRayoCruzaLaPantallaYDesaparece()
    {
        GameObject rayo = PoderJuntoALaNave("Rayo", 1);
        Ejemplo.Esperar(0.5f);
        // Half a second after it appears the lightning is already at negative x, and 2 seconds
        // later it has been removed.
        Assert.True(rayo.transform.position.x < 0);
        Ejemplo.Esperar(2);
        Assert.DoesNotContain(rayo, Motor.Activos());
    }

    [Fact]
    public void SinPoderesCompradosNoHayMeteoritos()
    {
        Ejemplo.Empezar("Jugar");
        // With no power levels stored, no meteor falls in the first 13 seconds.
        Assert.Null(EsperarMeteorito());
    }

    [Fact]
    public void PausaYContinuar()
    {
        Ejemplo.Empezar("Jugar");
        // Back during play pauses: timeScale 0 keeps the tilted ship at x 0 until Continuar
        // restores 1.
        Ejemplo.Atras();
        Assert.NotNull(GameObject.Find("PanelPausa"));
        Assert.Equal(0, Time.timeScale);
        Ejemplo.Inclinar(1, 0, 0);
        Ejemplo.Esperar(0.5f);
        Assert.Equal(0, Nave().transform.position.x);
        Ejemplo.Tocar("Continuar");
        Assert.Null(GameObject.Find("PanelPausa"));
        Assert.Equal(1, Time.timeScale);
        Ejemplo.Esperar(0.5f);
        Assert.True(Nave().transform.position.x > 0);
    }

    [Fact]
    public void ReiniciarMenuYSalirDesdeLaPausa()
    {
        Ejemplo.Empezar("Jugar");
        GameObject nave = Nave();
        Ejemplo.Atras();
        Ejemplo.Tocar("Reiniciar");
        Assert.Equal("Jugar", SceneManager.GetActiveScene().name);
        // Restarting reloads the scene, so the ship is a new object.
        Assert.NotSame(nave, Nave());
        Ejemplo.Atras();
        Ejemplo.Tocar("Menu");
        Assert.Equal("Juego", SceneManager.GetActiveScene().name);
        // Returning to the menu from the pause restores timeScale to 1.
        Assert.Equal(1, Time.timeScale);
        Ejemplo.Tocar("Jugar");
        Ejemplo.Atras();
        Ejemplo.Tocar("Salir");
        Assert.True(Application.terminada);
    }

    [Fact]
    public void MejorarUnPoderEnLaTienda()
    {
        Jugador("Ana", 10);
        Ejemplo.Empezar("Tienda");
        Ejemplo.Tocar("MejorarFuego");
        // Upgrading from 10 gems leaves 5, both on the server and on screen; level 1 lights only
        // the first bar and the next cost shows 100.
        Assert.Equal("5", Servidor("sacarGemas.php", "jugador", "Ana"));
        Assert.Equal("5", Texto("TextoGemas"));
        Assert.Equal(1, PlayerPrefs.GetInt("PoderFuego"));
        Assert.Equal("100", Texto("CosteFuego"));
        Assert.True(GameObject.Find("Fuego1").GetComponent<Image>().enabled);
        Assert.False(GameObject.Find("Fuego2").GetComponent<Image>().enabled);
        // A second tap with the scoreboard unreachable must not write an exception, and the level
        // stays at 1.
        Assert.DoesNotContain("Excepción", SinMarcador(() => Ejemplo.Tocar("MejorarFuego")));
        Assert.Equal(1, PlayerPrefs.GetInt("PoderFuego"));
    }

    [Fact]
    public void SinGemasSuficientesOAlMaximoNoSeMejora()
    {
        Jugador("Ana", 5);
        PlayerPrefs.SetInt("PoderRayo", 4);
        Ejemplo.Empezar("Tienda");
        // Level 4 shows MAX instead of a cost.
        Assert.Equal("MAX", Texto("CosteRayo"));
        Ejemplo.Tocar("MejorarFuego");
        Ejemplo.Tocar("MejorarRayo");
        Assert.Equal("5", Servidor("sacarGemas.php", "jugador", "Ana"));
        Assert.Equal(0, PlayerPrefs.GetInt("PoderFuego"));
        // With 5 gems neither tap changes anything: the server still holds 5, fire stays at 0 and
        // lightning at 4.
        Assert.Equal(4, PlayerPrefs.GetInt("PoderRayo"));
    }
}
