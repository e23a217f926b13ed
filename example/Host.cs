// The host's part, which Unity does in the real game: builds in code the scenes that the scripts
// expect (their scene files are not in the repository), runs the frames and reads commands, one a
// line, on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Name of the scene Build last made; Status prints only this name unless it is SampleScene.
    /// </summary>
    public string scene;

    public static void Main()
    {
        var host = new Host();
        Console.WriteLine(host.Status());
        // Prints the title status first, then one reply per input line until ReadLine returns null
        // at end of input.
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(host.Run(line));
    }

    public Host()
    {
        // Invariant culture makes float.Parse accept "0.1" and makes vectors print with a dot,
        // whatever the machine's locale; the tests compare those strings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Input.axes is static and outlives a Host, so an axis held in an earlier run would
        // otherwise stay held.
        Input.axes.Clear();
        // Must be set before Load, which clears the scene and then calls it; each later LoadScene,
        // applied at the end of a Frame, comes back here too.
        Engine.load = Build;
        Engine.Load("Abertura");
    }

    void Build(string name)
    {
        scene = name;
        if (name == "Abertura") Obj("Abertura").AddComponent<Abertura>();
        // Any other name, such as GameOver, leaves an empty scene.
        if (name != "SampleScene") return;
        var gc = Obj("GameController").AddComponent<GameController>();
        gc.velocidadeRato = 5;
        gc.forcaPuloPlayer = 300;
        gc.Tempo = 60;
        gc.Vidas = 3;
        gc.tocarSom = gc.gameObject.AddComponent<AudioSource>();
        // Five clips named audio[0] to audio[4], so a played sound prints as, say, "sound
        // audio[1]".
        gc.audio = Enumerable.Range(0, 5).Select(i => new AudioClip { name = $"audio[{i}]" }).ToArray();
        gc.txtQueijos = Obj("txtQueijos").AddComponent<Text>();
        gc.txtTempo = Obj("txtTempo").AddComponent<Text>();
        gc.txtVida = Obj("txtVida").AddComponent<Text>();
        gc.PlataformaPrefabA = Prefab<PlataformaTemp>("PlataformaTempA");
        // Added after Prefab has taken the object out of the scene; Instantiate copies every
        // component but the Transform, so each copy also gets this body.
        gc.PlataformaPrefabA.AddComponent<Rigidbody2D>();
        gc.spawnPlataformaA = Obj("spawnPlataformaA", x: -3, y: 2).transform;
        gc.PlataformaPrefabB = Prefab<PlataformaTemp>("PlataformaTempB");
        gc.PlataformaPrefabB.AddComponent<Rigidbody2D>();
        gc.spawnPlataformaB = Obj("spawnPlataformaB", x: 3, y: 2).transform;
        gc.queijoPreFab = new[] { Prefab<KillQueijo>("Queijo"), Prefab<Premio>("Tempo"), Prefab<Premio>("Vida") };
        gc.spawnDistribuidorColetavel = Obj("spawnDistribuidorColetavel", y: 4);
        gc.spawnDistribuidorColetavel.AddComponent<Rigidbody2D>();
        gc.spawnDistribuidorColetavel.AddComponent<Distribuidor>();
        gc.spawnQueijo = gc.spawnDistribuidorColetavel.transform;
        // Walls and floor carry only tags: with no collision detection they matter when a touch
        // command names the tag, as Find("Distribuidor") returns ParedeEsquerda.
        Obj("ParedeEsquerda", "Distribuidor", -8, 4);
        Obj("ParedeDireita", "Distribuidor", 8, 4);
        Obj("Chao", "Plataforma", y: -1);
        // Status reads the Rigidbody2D, Animator and SpriteRenderer added below on every call.
        var rato = Obj("Rato", "Player");
        rato.AddComponent<Player>().speed = 5;
        rato.AddComponent<ColetaQueijo>();
        rato.AddComponent<Rigidbody2D>();
        rato.AddComponent<Animator>();
        rato.AddComponent<SpriteRenderer>();
        var gato = Obj("Gato", "Inimigo", -4);
        var inimigo = gato.AddComponent<Inimigo>();
        gato.AddComponent<SpriteRenderer>();
        inimigo.gatoInimigo = gato.transform;
        inimigo.checkPoints = new[] { Obj("checkPointA", x: -4).transform, Obj("checkPointB", x: 4).transform };
        inimigo.velocidadeGato = 2;
        inimigo.delayParado = 1;
        inimigo.targetA = 3;
        inimigo.targetB = -3;
        Obj("ZonaAviso", "Aviso", -6).AddComponent<colliderSom>();
    }

    static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        // The GameObject constructor registers the object in Engine.objects, so everything built
        // here is live and reachable by Find.
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector2(x, y);
        return o;
    }

    // An original for Instantiate, named after its tag: not live in the scene.
    static GameObject Prefab<T>(string tag) where T : Component, new()
    {
        var o = Obj(tag, tag);
        o.AddComponent<T>();
        // Out of the list, it gets no Start or Update and Find cannot return it, so Find("Queijo")
        // yields only a dropped copy.
        Engine.objects.Remove(o);
        return o;
    }

    // The first live object with that name or tag.
    public static GameObject Find(string name) =>
        Engine.objects.FirstOrDefault(o => o.name == name || o.tag == name) ?? throw new ArgumentException("no object " + name);

    public string Run(string line)
    {
        // A missing word surfaces as IndexOutOfRangeException and a bad number as FormatException,
        // both turned into a reply below.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                // Keys and buttons are down for one frame only: Frame clears Input.down at its
                // end.
                case "enter": Input.down.Add(KeyCode.Return.ToString()); break;
                case "start": Find("Abertura").GetComponent<Abertura>().AbreGame(); break;
                case "wait":
                    // n - 1 frames here plus the one at the end: wait 0.1 at 0.02 s gives n = 5,
                    // so 4 + 1 = 5 frames; values under 0.03 run just the final frame.
                    for (var n = Math.Round(float.Parse(w[1]) / Time.deltaTime); n > 1; n--) Engine.Frame();
                    break;
                case "axis": Input.axes["Horizontal"] = float.Parse(w[1]); break;
                case "jump": Input.down.Add("Jump"); break;
                case "press": case "release": Botao(w[1], w[0] == "press"); break;
                case "touch":
                    // Sent as both collision and trigger, with the second object as the other
                    // party, to every MonoBehaviour of the first; a script lacking the method is
                    // skipped.
                    Find(w[1]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find(w[2]) });
                    Find(w[1]).SendMessage("OnTriggerEnter2D", new Collider2D { gameObject = Find(w[2]) });
                    break;
                case "leave": Find(w[1]).SendMessage("OnCollisionExit2D", new Collision2D { gameObject = Find(w[2]) }); break;
                case "lost": Find("Rato").SendMessage("OnBecameInvisible"); break;
                // One line per live object with name, tag and position; no frame passes.
                case "look": return string.Join("\n", Engine.objects.Select(o => $"{o.name} {o.tag} {o.transform.position}"));
                default: return "unknown command: " + line;
            }
            // Every command but look and unknown words advances one frame, so the returned status
            // already shows its effect.
            Engine.Frame();
            return Status();
        }
        catch (ArgumentException e) { return e.Message; }
        catch (IndexOutOfRangeException) { return "missing a word: " + line; }
        catch (FormatException) { return "not a number: " + line; }
    }

    static void Botao(string botao, bool active)
    {
        // An unknown button name throws ArgumentException, which Run returns as its message.
        var player = Find("Rato").GetComponent<Player>();
        if (botao == "left") player.MovimentoBotaoEsquerda(active);
        else if (botao == "right") player.MovimentoBotaoDireita(active);
        else if (botao == "jump") player.MovimentoBotaoJump(active);
        else throw new ArgumentException("no button " + botao);
    }

    public string Status()
    {
        if (scene != "SampleScene") return "scene " + scene;
        string Hud(string name) => Find(name).GetComponent<Text>().text;
        var rato = Find("Rato");
        // Example: "scene SampleScene | cheese 0 | time 60 | lives 3 | Rato at (0, 0) velocity (0,
        // 0) facing right", followed by any Animator flags that are true, such as Andando.
        var flags = rato.GetComponent<Animator>().flags.Where(f => f.Value).Select(f => f.Key);
        return $"scene {scene} | cheese {Hud("txtQueijos")} | time {Hud("txtTempo")} | lives {Hud("txtVida")} | " +
            $"Rato at {rato.transform.position} velocity {rato.GetComponent<Rigidbody2D>().velocity} " +
            $"facing {(rato.GetComponent<SpriteRenderer>().flipX ? "left" : "right")} {string.Join(" ", flags)}";
    }
}
