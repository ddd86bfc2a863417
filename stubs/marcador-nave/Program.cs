// Stand-in del servidor del marcador (http://marcador-nave.example/): no es el servidor del juego.
// Guarda en memoria los jugadores (nombre, puntos y gemas) y contesta a las páginas que llaman los scripts.
// Arranque: dotnet run --project stubs/marcador-nave -- --urls http://127.0.0.1:5080
// El juego llega a él con http_proxy=http://127.0.0.1:5080, sin cambiar las direcciones de src/.
WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Configuration["AllowedHosts"] = "marcador-nave.example";                    // Solo contesta por ese nombre
WebApplication app = builder.Build();
List<Jugador> jugadores = new List<Jugador>();

Jugador Buscar(string nombre)                                                       // Sin mirar mayúsculas, como BotonOK
{
    return jugadores.Find(j => j.nombre.ToLower() == nombre.ToLower());
}

void Pagina(string ruta, Func<IFormCollection, string> responder)
{
    app.MapPost(ruta, async (HttpRequest peticion) =>
    {
        IFormCollection form = await peticion.ReadFormAsync();
        lock (jugadores)
        {
            return responder(form);
        }
    });
}

Pagina("/sacarUsuario.php", form => Buscar(form["jugador"])?.nombre ?? "");
Pagina("/sacarGemas.php", form => (Buscar(form["jugador"])?.gemas ?? 0).ToString());
Pagina("/meterUsuario.php", form =>
{
    jugadores.Add(new Jugador { nombre = form["nombre"], puntos = int.Parse(form["puntos"]) });
    return "";
});
Pagina("/meterPuntos.php", form =>                                                 // Se queda con los puntos más altos
{
    Jugador jugador = Buscar(form["nombre"]);
    if (jugador != null)
    {
        jugador.puntos = Math.Max(jugador.puntos, int.Parse(form["puntos"]));
    }
    return "";
});
Pagina("/meterGemas.php", form =>
{
    Jugador jugador = Buscar(form["jugador"]);
    if (jugador != null)
    {
        jugador.gemas = int.Parse(form["gemas"]);
    }
    return "";
});
app.MapGet("/sacarPuntos.php", () =>                                                // Los tres mejores: nombre;puntos;
{
    lock (jugadores)
    {
        return string.Concat(jugadores.OrderByDescending(j => j.puntos).Take(3).Select(j => j.nombre + ";" + j.puntos + ";"));
    }
});
app.Run();

class Jugador
{
    public string nombre;
    public int puntos;
    public int gemas;
}
