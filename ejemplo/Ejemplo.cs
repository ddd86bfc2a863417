// Ejemplo: hace la parte del motor. Construye las escenas Juego, Jugar y Tienda con los scripts de src/,
// lee las órdenes escritas (la entrada del móvil) y escribe la pantalla después de cada una.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game from typed commands. It rebuilds each scene by hand from scripts and components,
/// turns each command into input changes and fixed frames on Motor, and prints the visible objects
/// after every command.
/// </summary>
public static class Ejemplo
{
    public static void Main()
    {
        // The first screen is printed only after Empezar has run the loading frame and five more,
        // so scripts have already had Awake, Start and their first Updates.
        Empezar("Juego");
        Console.WriteLine(Pantalla());
        string linea;
        // Reading stops when the application has closed or when standard input ends, since
        // ReadLine then returns null.
        while (!Application.terminada && (linea = Console.ReadLine()) != null)
        {
            // Words are split on single spaces, so "esperar  2" yields an empty second word,
            // float.Parse throws FormatException and the line is rejected. An empty line reaches
            // default and is rejected the same way.
            string[] orden = linea.Trim().Split(' ');
            try
            {
                switch (orden[0])
                {
                    case "esperar": Esperar(Numero(orden[1])); break;
                    case "inclinar": Inclinar(Numero(orden[1]), Numero(orden[2]), Numero(orden[3])); break;
                    case "atras": Atras(); break;
                    case "tocar": Tocar(orden[1]); break;
                    // Everything after the name is joined back together, so the text may contain
                    // spaces. "escribir TextNombre" gives an empty range and writes an empty
                    // string, while a lone "escribir" fails on orden[1] with
                    // IndexOutOfRangeException.
                    case "escribir": Escribir(orden[1], string.Join(" ", orden[2..])); break;
                    default: throw new FormatException();
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("No conozco esa orden: " + linea + " (esperar S, inclinar X Y Z, atras, tocar NOMBRE, escribir NOMBRE TEXTO)");
                // A rejected command runs no frames and prints no screen.
                continue;
            }
            Console.WriteLine(Application.terminada ? "La aplicación se ha cerrado." : Pantalla());
        }
    }

    private static float Numero(string texto)
    {
        // The invariant culture keeps the decimal point as ".", whatever the machine's locale.
        return float.Parse(texto, CultureInfo.InvariantCulture);
    }

    // Lo que hace el jugador

    public static void Empezar(string escena)                                       // Abre la aplicación en esa escena
    {
        // Resetting first clears every object, persistent ones included, and seeds Random with 1,
        // so the same commands replay the same game.
        Motor.Reiniciar();
        SceneManager.Registrar("Juego", Juego);
        SceneManager.Registrar("Jugar", Jugar);
        SceneManager.Registrar("Tienda", Tienda);
        // LoadScene only records the name, and the builder registered above runs at the end of the
        // next Fotograma, so registration must come first.
        SceneManager.LoadScene(escena);
        // This frame finds no scripts to run and then builds the scene. Awake runs as each
        // component is added, and Start waits for the next frame.
        Motor.Fotograma();
        // At 0.02 s per frame, 0.1 s is five frames.
        Esperar(0.1f);
    }

    public static void Esperar(float segundos)
    {
        // The frame count is rounded: 0.5 s gives 25 frames, and 0.01 s gives Math.Round(0.5) = 0
        // frames. The loop also stops early if the application closes.
        Motor.Segundos(segundos);
    }

    public static void Inclinar(float x, float y, float z)
    {
        // No frame runs here, so scripts only read the new value in frames run by later commands.
        // The value stays until the next inclinar.
        Input.acceleration = new Vector3(x, y, z);
    }

    public static void Atras()                                                      // La tecla de atrás durante un fotograma
    {
        // Escape is held for exactly one frame, and the five frames of Esperar then run without
        // it.
        Input.teclas.Add(KeyCode.Escape);
        Motor.Fotograma();
        Input.teclas.Remove(KeyCode.Escape);
        Esperar(0.1f);
    }

    public static void Tocar(string nombre)
    {
        // A button that is missing or not visible prints a message and is not clicked, but the
        // five frames still run.
        Visible<Button>(nombre)?.onClick.Invoke();
        Esperar(0.1f);
    }

    public static void Escribir(string nombre, string texto)
    {
        // No frame runs here, so scripts only see the new text in frames run by later commands;
        // the screen printed next already shows it.
        Text campo = Visible<Text>(nombre);
        if (campo != null)
        {
            campo.text = texto;
        }
    }

    /// <summary>
    /// GameObject.Find returns the first active, undestroyed scene object with that name, in
    /// creation order. In Jugar, "Reiniciar" exists under both PanelPausa and PanelFin, which start
    /// inactive, so "tocar Reiniciar" prints "No se ve Reiniciar." until one panel is shown. If
    /// both were shown, the pause button, created first, would win.
    /// </summary>
    private static T Visible<T>(string nombre) where T : class
    {
        T componente = GameObject.Find(nombre)?.GetComponent<T>();
        if (componente == null)
        {
            Console.WriteLine("No se ve " + nombre + ".");
        }
        return componente;
    }

    /// <summary>
    /// Lists active objects in creation order, one line each, using the first check below that
    /// matches; a Button object prints as [name] even if it also has Text. Objects that match none,
    /// such as Canvas, Generador or an object with a disabled Image, print nothing, so Tienda's
    /// Fuego1 to Fuego4 appear only once enabled.
    /// </summary>
    public static string Pantalla()
    {
        StringBuilder pantalla = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (GameObject o in Motor.Activos())
        {
            Vector3 pos = o.transform.position;
            // For example, position (2, -0.5) becomes " en (2.0, -0.5)".
            string donde = string.Format(CultureInfo.InvariantCulture, " en ({0:F1}, {1:F1})", pos.x, pos.y);
            if (o.GetComponent<Button>() != null)
            {
                pantalla.AppendLine("[" + o.name + "]");
            }
            else if (o.GetComponent<Text>() != null)
            {
                // Newlines become spaces so each object keeps to one line.
                pantalla.AppendLine(o.name + " = \"" + o.GetComponent<Text>().text.Replace("\n", " ") + "\"");
            }
            else if (o.GetComponent<ControlNave>() != null)
            {
                // This assumes an Animator sits beside ControlNave, as Jugar adds one to Nave. A
                // null controller leaves the name blank, and the z rotation is printed in whole
                // degrees.
                pantalla.AppendLine(o.name + donde + string.Format(CultureInfo.InvariantCulture, ", giro {0:F0}, animación ", o.transform.rotation.eulerAngles.z) + o.GetComponent<Animator>().runtimeAnimatorController?.name);
            }
            else if (o.GetComponent<AudioSource>() != null)
            {
                pantalla.AppendLine(o.name + (o.GetComponent<AudioSource>().isPlaying ? ": suena" : ": callada"));
            }
            else if (o.GetComponent<Image>()?.enabled == true)
            {
                pantalla.AppendLine(o.name);
            }
            else if (o.GetComponent<SpriteRenderer>()?.enabled == true)
            {
                pantalla.AppendLine(o.name + donde);
            }
        }
        return pantalla.ToString();
    }

    // Las escenas, como las deja el inspector

    private static GameObject Objeto(string nombre, GameObject padre = null, string tag = "Untagged", bool prefab = false)
    {
        // With prefab set to true, the object stays out of Motor.objetos, so it gets no frames, is
        // never found and is never printed.
        return new GameObject(nombre, padre, prefab) { tag = tag };
    }

    private static Text Texto(string nombre, GameObject padre = null)
    {
        return Objeto(nombre, padre).AddComponent<Text>();
    }

    private static Button Boton(string nombre, GameObject padre, UnityEngine.Events.UnityAction clic = null)
    {
        Button boton = Objeto(nombre, padre).AddComponent<Button>();
        if (clic != null)
        {
            boton.onClick.AddListener(clic);
        }
        return boton;
    }

    private static CircleCollider2D Circulo(GameObject objeto, float radio)
    {
        CircleCollider2D col = objeto.AddComponent<CircleCollider2D>();
        col.radius = radio;
        return col;
    }

    private static void Gemas()
    {
        // Juego and Tienda both use this; the object's name and its GetGemas textoGemas field are
        // the same string.
        Texto("TextoGemas").gameObject.AddComponent<GetGemas>().textoGemas = "TextoGemas";
    }

    /// <summary>
    /// AddComponent runs Awake at once on an active object, before the fields assigned in the
    /// following statements are set, so only Start and later calls see those fields.
    /// </summary>
    private static void Juego()
    {
        GameObject musica = Objeto("Musica");
        musica.AddComponent<AudioSource>();
        musica.AddComponent<NoDestruir>();
        GameObject canvas = Objeto("Canvas");
        GameObject bienvenida = Objeto("PanelBienvenida", canvas);
        // The panel is deactivated before its children are added, so TextNombre, TextYaExiste and
        // OK get no Awake and stay hidden until the panel is activated.
        bienvenida.SetActive(false);
        canvas.AddComponent<PanelBienvenida>().panel = bienvenida;
        IrAlMenu menu = canvas.AddComponent<IrAlMenu>();
        Texto("TextNombre", bienvenida);
        Texto("TextYaExiste", bienvenida);
        Button ok = Boton("OK", bienvenida);
        BotonOK botonOK = ok.gameObject.AddComponent<BotonOK>();
        botonOK.panel = bienvenida;
        ok.onClick.AddListener(botonOK.OnClick);
        Texto("TextPrimerJugador");
        Texto("TextSJ");
        Texto("TextTJ");
        canvas.AddComponent<SacarPuntos>();
        Texto("Best").gameObject.AddComponent<bestPoints>();
        Gemas();
        Boton("Jugar", canvas, () => menu.CambiarEscena("Jugar"));
        Boton("Tienda", canvas, () => menu.CambiarEscena("Tienda"));
        Button botonMusica = Boton("BotonMusica", canvas);
        botonMusica.onClick.AddListener(botonMusica.gameObject.AddComponent<ApagarEncender>().ApagarEncenderMusica);
    }

    private static void Tienda()
    {
        // This is built before the Canvas, so TextoGemas prints first on the shop screen.
        Gemas();
        GameObject canvas = Objeto("Canvas");
        OrganizarCostesMejora costes = canvas.AddComponent<OrganizarCostesMejora>();
        costes.textoFuego = Mejora("Fuego", canvas);
        costes.textoHielo = Mejora("Hielo", canvas);
        costes.textoRayo = Mejora("Rayo", canvas);
        canvas.AddComponent<IMGPoderesComprados>();
        IrAlMenu menu = canvas.AddComponent<IrAlMenu>();
        Boton("Volver", canvas, () => menu.CambiarEscena("Juego"));
    }

    private static Text Mejora(string poder, GameObject canvas)                     // Coste, botón e imágenes de los niveles de un poder
    {
        Text coste = Texto("Coste" + poder, canvas);
        Button boton = Boton("Mejorar" + poder, canvas);
        MejorarPoder mejorar = boton.gameObject.AddComponent<MejorarPoder>();
        // The power type is stored in lowercase: "Fuego" gives "fuego".
        mejorar.tipoPoder = poder.ToLower();
        mejorar.textoCosteMejora = coste;
        boton.onClick.AddListener(mejorar.Mejorar);
        for (int x = 1; x <= 4; x++)
        {
            Objeto(poder + x, canvas).AddComponent<Image>().enabled = false;
        }
        return coste;
    }

    private static void Jugar()
    {
        GameObject panelPausa = Objeto("PanelPausa");
        GameObject panelFin = Objeto("PanelFin");
        // Both panels start hidden, so none of their buttons can be seen or touched.
        panelPausa.SetActive(false);
        panelFin.SetActive(false);
        foreach (string nombre in new[] { "Continuar", "Reiniciar", "Menu", "Salir" })
        {
            BotonPausa(nombre, panelPausa);
        }
        BotonPausa("Reiniciar", panelFin);
        BotonPausa("Menu", panelFin);

        GameObject nave = Objeto("Nave", null, "Nave");
        nave.AddComponent<Animator>();
        ControlNave control = nave.AddComponent<ControlNave>();
        // These controllers carry only a name, which is what Pantalla prints after "animación".
        control.lenta = new RuntimeAnimatorController { name = "lenta" };
        control.media = new RuntimeAnimatorController { name = "media" };
        control.rapida = new RuntimeAnimatorController { name = "rapida" };
        Circulo(nave, 3);
        nave.AddComponent<Colision>().panel = panelFin;

        GameObject generador = Objeto("Generador");
        // Prefabs are kept out of the scene, so the enemy and meteor templates run no scripts and
        // are not shown.
        generador.AddComponent<AparicionEnemigo>().enemigo = Enemigo();
        AparicionPoderes poderes = generador.AddComponent<AparicionPoderes>();
        poderes.poderFuego = Meteorito("Fuego");
        poderes.poderHielo = Meteorito("Hielo");
        poderes.poderRayo = Meteorito("Rayo");
        Texto("Puntos").gameObject.AddComponent<Datos>();
        GameObject controlador = Objeto("Controlador");
        controlador.AddComponent<Controlador>();
        controlador.AddComponent<Pausa>().panel = panelPausa;
    }

    private static void BotonPausa(string nombre, GameObject panel)
    {
        // Each pause button's tag equals its name, for example "Continuar".
        GameObject boton = Objeto(nombre, panel, nombre);
        boton.AddComponent<Button>();
        boton.AddComponent<BottonesPausa>().panel = panel;
    }

    private static GameObject Enemigo()                                            // Prefab: el collider y la persecución se activan después
    {
        GameObject hielo = Objeto("HieloEnemigo", null, "Untagged", true);
        hielo.AddComponent<SpriteRenderer>();
        GameObject enemigo = Objeto("Enemigo", null, "Enemigo", true);
        enemigo.AddComponent<SpriteRenderer>();
        CircleCollider2D col = Circulo(enemigo, 3);
        col.enabled = false;
        IAEnemigo ia = enemigo.AddComponent<IAEnemigo>();
        ia.enabled = false;
        Activar activar = enemigo.AddComponent<Activar>();
        // Reflection sets the private col field. If that field were renamed, GetField would return
        // null and SetValue would throw.
        typeof(Activar).GetField("col", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(activar, col);     // [SerializeField] privado
        ColisionPoderes colision = enemigo.AddComponent<ColisionPoderes>();
        colision.col = col;
        colision.iaEnemigo = ia;
        colision.activar = activar;
        // HieloEnemigo is a separate prefab, not a child, so every clone of Enemigo keeps pointing
        // at this same template; Clonar only remaps references to objects inside the copied tree.
        colision.HieloEnemigo = hielo;
        return enemigo;
    }

    private static GameObject Meteorito(string poder)                               // Prefab del meteorito y del poder que deja
    {
        GameObject efecto = Objeto(poder, null, poder, true);
        efecto.AddComponent<SpriteRenderer>();
        Circulo(efecto, 0.5f);
        // The tag is the power name, such as "Fuego", while tipoPoder becomes "PoderFuego".
        efecto.AddComponent<DimensionPoderes>().tipoPoder = "Poder" + poder;
        if (poder == "Rayo")
        {
            efecto.AddComponent<IARayo>();
        }
        GameObject meteorito = Objeto("Meteorito" + poder, null, "Untagged", true);
        NaveColisiona naveColisiona = meteorito.AddComponent<NaveColisiona>();
        // As with HieloEnemigo, clones of the meteor keep referring to this single effect
        // template.
        naveColisiona.poder = efecto;
        naveColisiona.col = Circulo(meteorito, 3);
        naveColisiona.sprite = meteorito.AddComponent<SpriteRenderer>();
        return meteorito;
    }
}
