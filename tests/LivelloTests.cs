/*
 * Tests a Livello by feeding it Frame lines and checking the player's velocity, sprite names, the
 * positions of the objects that follow it, smoke state and scene membership. Engine.scene, Input
 * and Time are static and never reset, so each test's objects stay in the same scene and keep
 * getting Update on every later step. Nuovo supplies a settled level, and the small helpers read
 * player state after each frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds the level as the start does and drives it with the start's lines of input.
public class LivelloTests
{
    // A new level run for frameDelay + 1 frames with no input: Start has run, no key is held, and the
    // first step of a walk shows at once. The frame before it lets go of any key an earlier test held.
    static Livello Nuovo()
    {
        // This step also runs Update on the objects still left over from earlier tests.
        Engine.Step(new KeyCode[0], new Dictionary<string, float>());
        var livello = new Livello();
        // With frameDelay 4 this runs 5 frames, and the first of them runs Start on the new
        // behaviours.
        for (int i = 0; i <= Giocatore(livello).frameDelay; i++) livello.Frame("");
        return livello;
    }

    static Player Giocatore(Livello l) => l.player.GetComponent<Player>();

    static (float, float) Velocita(Livello l)
    {
        var v = l.player.GetComponent<Rigidbody2D>().velocity;
        return (v.x, v.y);
    }

    /// <summary>
    /// Returns null rather than Nome's "-" when no sprite is set.
    /// </summary>
    static string Sprite(GameObject g) => g.GetComponent<SpriteRenderer>().sprite?.name;

    /// <summary>
    /// ToArray forces each frame to run here, in order; element i is the state read after frame i +
    /// 1.
    /// </summary>
    static T[] Ripeti<T>(Livello l, string riga, int volte, Func<T> leggi) =>
        Enumerable.Range(0, volte).Select(_ => { l.Frame(riga); return leggi(); }).ToArray();

    [Theory]
    [InlineData(nameof(Livello.camera), -1f)]
    [InlineData(nameof(Livello.audioPassi), -1f)]
    [InlineData(nameof(Livello.buio), 0f)]
    [InlineData(nameof(Livello.giallo), 0f)]
    public void SegueIlPlayer(string campo, float dietro)
    {
        var l = Nuovo();
        // The asserts check that followers track the moved position, not the starting one: x must
        // have left 3, and z must be 0.5 plus the offset.
        l.player.transform.position = new Vector3(3, 2, 0.5f);
        l.Frame("D");
        l.Frame("D");
        var p = l.player.transform.position;
        // Reads the GameObject field named by the InlineData argument.
        var s = ((GameObject)typeof(Livello).GetField(campo).GetValue(l)).transform.position;
        Assert.NotEqual(3f, p.x);
        Assert.Equal((p.x, p.y, p.z + dietro), (s.x, s.y, s.z));
    }

    [Theory]
    [InlineData("P", false)]
    [InlineData("Joystick1Button9", false)]
    [InlineData("", true)]
    public void ProvaLuceChiudeIlCanvas(string tasto, bool resta)
    {
        var l = Nuovo();
        l.Frame(tasto);
        Assert.Equal(resta, Engine.InScene(l.canvas));
    }

    [Fact]
    public void ShipRiparataConGliOggetti()
    {
        var l = Nuovo();
        Assert.Equal("shipNonOk", Sprite(l.ship));
        l.Frame("Oggetto");
        Assert.Equal("shipOk", Sprite(l.ship));
    }

    [Theory]
    [InlineData("D", 1, "nj_dx_sx", "nj_dx_dx")]
    [InlineData("A", -1, "nj_sx_sx", "nj_sx_dx")]
    public void CamminaConPassi(string tasto, int verso, string primo, string secondo)
    {
        var l = Nuovo();
        // The steps change every five frames, two footstep sounds play, and the speed reaches 5 on
        // frame 10.
        var frame = Ripeti(l, tasto + " Terreno", 16, () => (Velocita(l).Item1, Sprite(l.player)));
        var passi = new[] { primo, secondo, primo }.SelectMany(s => Enumerable.Repeat(s, 5)).Append(secondo);
        Assert.Equal(Enumerable.Range(1, 16).Select(i => verso * 0.5f * Math.Min(i, 10)), frame.Select(f => f.Item1));
        Assert.Equal(passi, frame.Select(f => f.Item2));
        Assert.Equal(2, l.player.GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void SpriteColJetpackEInAria()
    {
        var l = Nuovo();
        l.Frame("Jetpack D Terreno");
        Assert.Equal("j_dx_sx", Sprite(l.player));
        // Without Terreno the sprite stays j_dx_sx for four frames and changes to j_dx_n on the
        // fifth.
        Assert.Equal(new[] { "j_dx_sx", "j_dx_sx", "j_dx_sx", "j_dx_sx", "j_dx_n" }, Ripeti(l, "D", 5, () => Sprite(l.player)));
    }

    [Fact]
    public void RilasciareIlTastoFerma()
    {
        var l = Nuovo();
        // The reader returns 0 and is used only to run frames.
        Ripeti(l, "D Terreno", 5, () => 0);
        l.Frame("Terreno");
        Assert.Equal((0f, 0f), Velocita(l));
        Assert.Equal("nj_sx_n", Sprite(l.player));
    }

    [Fact]
    public void SaltaSoloDaTerra()
    {
        var l = Nuovo();
        l.Frame("W Terreno");
        Assert.Equal((0f, 6f), Velocita(l));
        l.Frame("");
        // The stub has no gravity, so the velocity stays at 6, and this W with no ground leaves it
        // at (0, 6).
        l.Frame("W");
        Assert.Equal((0f, 6f), Velocita(l));
    }

    [Fact]
    public void JetpackSoloDopoTrovatoEFinoAlleSpinte()
    {
        var l = Nuovo();
        // Before the Jetpack object is touched, a push does nothing.
        l.Frame("Space W");
        Assert.Equal((0f, 0f), Velocita(l));
        l.Frame("Jetpack");
        Assert.False(Engine.InScene(l.oggetti["Jetpack"]));
        // Allows one push: after it, the later Space W leaves the velocity at (0, 5) and the count
        // at 0.
        Giocatore(l).jetpackMax = 1;
        l.Frame("Space W");
        l.Frame("");
        l.Frame("Space W");
        Assert.Equal((0f, 5f), Velocita(l));
        Assert.Equal(0, Giocatore(l).jetpackMax);
    }

    // The sideways rows also walk by velocitaX on that frame while under max.
    [Theory]
    [InlineData("Space W", 0f, 5f, 0f, -1f)]
    [InlineData("Space W A", -4f, 5f, 1f, -1f)]
    [InlineData("Space W D", 4f, 5f, -1f, -1f)]
    [InlineData("Space S D", 4f, -5f, -1f, 1f)]
    [InlineData("Space S A", -4f, -5f, 1f, 1f)]
    [InlineData("Space A", -5f, 0f, 1f, 0f)]
    [InlineData("Space S", 0f, -5f, 0f, 1f)]
    [InlineData("Space D", 5f, 0f, -1f, 0f)]
    [InlineData("Joystick1Button0 Horizontal=1", 4f, 5f, -1f, -1f)]
    public void JetpackSpingeEFumoDietro(string tasti, float vx, float vy, float fumoX, float fumoY)
    {
        // One push takes jetpackMax to 9 in every row; the smoke sits one unit from the player
        // against each push direction, at the same z.
        var l = Nuovo();
        l.Frame("Jetpack");
        Assert.False(l.fumo.activeSelf);
        l.Frame(tasti);
        Assert.Equal((vx, vy), Velocita(l));
        Assert.Equal(9, Giocatore(l).jetpackMax);
        var p = l.player.transform.position;
        var f = l.fumo.transform.position;
        Assert.Equal((p.x + fumoX, p.y + fumoY, p.z), (f.x, f.y, f.z));
        Assert.True(l.fumo.activeSelf);
    }

    [Fact]
    public void FumoSiAnimaEDaCapo()
    {
        var l = Nuovo();
        l.Frame("Jetpack");
        l.Frame("Space W");
        var attesi = new[] { "dash12", "dash13", "vuoto" }.SelectMany(s => Enumerable.Repeat(s, 10)).Append("dash12");
        // The smoke shows each of the three sprites for ten frames, then starts again.
        Assert.Equal(attesi, Ripeti(l, "", 31, () => Sprite(l.fumo)));
    }

    [Fact]
    public void OggettoContatoUnaVolta()
    {
        var l = Nuovo();
        l.Frame("Oggetto");
        l.Frame("");
        // Oggetto has left the scene by now, so this touch sends nothing and the count stays at 1.
        l.Frame("Oggetto");
        Assert.False(Engine.InScene(l.oggetti["Oggetto"]));
        Assert.Equal(1, Giocatore(l).oggettiTrovati);
    }

    [Fact]
    public void FineDelLivello()
    {
        var l = Nuovo();
        var uscita = new StringWriter();
        var prima = Console.Out;
        // The output is captured to read the message; finally restores Console.Out even if Frame
        // throws, so later tests do not write into the StringWriter.
        Console.SetOut(uscita);
        try { l.Frame("Fine"); }
        finally { Console.SetOut(prima); }
        Assert.Contains("FINEEEEE", uscita.ToString());
    }
}
