// The start: it does the engine's part for the level and no more. It builds the level from the scripts in
// src/, then runs one frame for each line of standard input and prints one line after each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the level's objects and turns each input line into one engine frame, sending the player
/// its collision messages on the way.
/// </summary>
public class Livello
{
    public GameObject player, camera, audioPassi, buio, giallo, ship, canvas, luce, fumo;
    public Dictionary<string, GameObject> oggetti = new Dictionary<string, GameObject>();
    /// <summary>
    /// Tags the player touched on the previous frame; Frame compares them with this frame's tags to
    /// choose between the enter, stay and exit messages.
    /// </summary>
    HashSet<string> toccati = new HashSet<string>();

    public Livello()
    {
        player = new GameObject();
        var p = player.AddComponent<Player>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<AudioSource>();
        player.AddComponent<AudioListener>();
        // The tests rely on these values: walking adds velocitaX 0.5 per frame up to max 5, so
        // CamminaConPassi expects 0.5, 1.0 … 5.0 and then 5.0 from the tenth frame on.
        p.velocitaX = 0.5f; p.max = 5; p.velocitaY = 6; p.forzaX = 5; p.forzaY = 5; p.diagonale = 0.7f; p.frameDelay = 4;
        camera = new GameObject();
        camera.AddComponent<Camera>().player = player;
        audioPassi = new GameObject();
        audioPassi.AddComponent<AudioPassi>().player = player;
        buio = new GameObject();
        buio.AddComponent<buio1>().player = player;
        giallo = new GameObject();
        giallo.AddComponent<sfgiallo>().player = player;
        ship = new GameObject();
        ship.AddComponent<Ship>().player = player;
        ship.AddComponent<SpriteRenderer>();
        canvas = new GameObject();
        luce = new GameObject();
        luce.AddComponent<provaLuce>().canvas = canvas;
        fumo = new GameObject();
        fumo.AddComponent<Fumo>();
        fumo.AddComponent<SpriteRenderer>();
        // While inactive, Engine.Step neither moves nor updates the smoke; the tests first see it
        // active after a jetpack push.
        fumo.SetActive(false);
        p.fumoSprite = fumo;
        // Each of these objects joins the scene in its constructor, and Frame sends collisions
        // only for those still in the scene.
        foreach (var tag in new[] { "Terreno", "Jetpack", "Oggetto", "Fine" })
        {
            oggetti[tag] = new GameObject { tag = tag };
        }
        // Blank placeholder sprites, each named after its field.
        foreach (Component script in new Component[] { p, ship.GetComponent<Ship>(), fumo.GetComponent<Fumo>() })
        {
            // GetFields returns public fields only, so a non-public Sprite field stays null and
            // Nome prints "-" for it.
            foreach (var campo in script.GetType().GetFields().Where(f => f.FieldType == typeof(Sprite)))
            {
                campo.SetValue(script, new Sprite { name = campo.Name });
            }
        }
    }

    // Each word is a KeyCode held on this frame, an axis such as Horizontal=-1, or the tag of an object that
    // the player touches on this frame.
    public string Frame(string riga)
    {
        var tasti = new List<KeyCode>();
        var assi = new Dictionary<string, float>();
        var tocchi = new HashSet<string>();
        foreach (var parola in riga.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var asse = parola.Split('=');
            // IsDefined rejects numbers that Enum.TryParse accepts but that name no KeyCode, such
            // as "42", so they fall through to the other cases.
            if (Enum.TryParse(parola, out KeyCode tasto) && Enum.IsDefined(tasto)){
                tasti.Add(tasto);
            }
            else if (asse.Length == 2 && (asse[0] == "Horizontal" || asse[0] == "Vertical")
                && float.TryParse(asse[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var valore)){
                // Invariant culture reads "-0.5" the same way on any machine; if an axis appears
                // twice in a line, the last value wins.
                assi[asse[0]] = valore;
            }
            else if (oggetti.ContainsKey(parola)){
                tocchi.Add(parola);
            }
            else {
                Console.WriteLine("unknown word, skipped: " + parola);
            }
        }
        // A tagged object that has been destroyed gets no messages, even though its word is still
        // accepted because the dictionary keeps its key.
        foreach (var (tag, oggetto) in oggetti.Where(o => Engine.InScene(o.Value)))
        {
            var contatto = new Collision2D { gameObject = oggetto };
            // On the first frame of contact the player gets Enter and then Stay; Exit comes on the
            // first frame after the last touch.
            if (tocchi.Contains(tag) && !toccati.Contains(tag)){
                player.SendMessage("OnCollisionEnter2D", contatto);
            }
            if (tocchi.Contains(tag)){
                player.SendMessage("OnCollisionStay2D", contatto);
            }
            else if (toccati.Contains(tag)){
                player.SendMessage("OnCollisionExit2D", contatto);
            }
        }
        toccati = tocchi;
        // The messages go out before the step, so the collision handlers run before this frame's
        // movement and Update, and the printed state is read after both.
        Engine.Step(tasti, assi);

        var p = player.GetComponent<Player>();
        var velocita = player.GetComponent<Rigidbody2D>().velocity;
        return $"frame {Time.frameCount} player {V(player.transform.position)} velocity {V(velocita.x, velocita.y)} "
            + $"sprite {Nome(player)} boosts {p.jetpackMax} items {p.oggettiTrovati} camera {V(camera.transform.position)} "
            + $"ship {Nome(ship)} smoke {Nome(fumo)} {V(fumo.transform.position)} active {fumo.activeSelf} canvas {Engine.InScene(canvas)}";
    }

    static string V(Vector3 v) => V(v.x, v.y, v.z);

    /// <summary>
    /// For example, 1.5 and -2 print as "(1.50, -2.00)".
    /// </summary>
    static string V(params float[] c) => "(" + string.Join(", ", c.Select(x => x.ToString("0.00", CultureInfo.InvariantCulture))) + ")";

    static string Nome(GameObject g) => g.GetComponent<SpriteRenderer>().sprite?.name ?? "-";

    static void Main()
    {
        var livello = new Livello();
        // An empty line still runs a frame; only the end of input stops the loop.
        for (string riga; (riga = Console.ReadLine()) != null;)
        {
            Console.WriteLine(livello.Frame(riga));
        }
    }
}
