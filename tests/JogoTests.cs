/*
 * Plays the game through Host.Run one command at a time, as the example does, and checks the
 * status line a command returns, the console output and which objects remain in Engine.objects.
 * xUnit builds a new JogoTests, and so a new Host back on the title scene, for each test; Engine,
 * Input and Random.source are static and shared, which is why the assembly turns off parallel
 * runs. Console output goes to saida, so sounds, which AudioSource prints as lines, can be read
 * with Sons. Random.source becomes a Dado that returns one fixed number, making each drop
 * predictable.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the example runs it: its scenes, and commands as a player types them.
public class JogoTests
{
    /// <summary>
    /// Built before the constructor body runs, so the title scene starts while Console still writes
    /// to the previous output rather than saida.
    /// </summary>
    readonly Host host = new();
    readonly StringWriter saida = new();

    public JogoTests()
    {
        Console.SetOut(saida);
        // Default draw 50, which DropperDropsByIdSpawn pairs with a Queijo drop.
        UnityEngine.Random.source = new Dado(50);
    }

    class Dado(int idSpawn) : System.Random
    {
        /// <summary>
        /// Every ranged draw returns idSpawn whatever its bounds; Random.Range goes through this
        /// overload.
        /// </summary>
        public override int Next(int minValue, int maxValue) => idSpawn;
    }

    // The status line after the last command.
    string Jogar(params string[] comandos) => comandos.Select(host.Run).ToList().Last();

    // Sounds and print output since the last call.
    string Sons()
    {
        var s = saida.ToString();
        // Cleared so the next call returns only newer lines.
        saida.GetStringBuilder().Clear();
        return s;
    }

    static Vector3 Posicao(string nome) => Host.Find(nome).transform.position;

    [Theory]
    [InlineData("enter")]
    [InlineData("start")]
    public void TitleScreenOpensTheGame(string comando)
    {
        Assert.Equal("scene Abertura", host.Status());
        // A single command must switch scene: the pending LoadScene is applied at the end of its
        // Frame, before Run reads Status.
        Assert.StartsWith("scene SampleScene", Jogar(comando));
    }

    [Fact]
    public void HudCountsDownToGameOver()
    {
        // start takes one frame; the clock shows 59 after 1 s, 1 after 59 s, and the scene ends at
        // 60 s.
        Assert.Contains("cheese 0 | time 60 | lives 3", Jogar("start"));
        Assert.Contains("time 59 |", Jogar("wait 1"));
        Assert.Contains("time 1 |", Jogar("wait 58"));
        Assert.Equal("scene GameOver", Jogar("wait 1"));
    }

    [Theory]
    [InlineData("PlataformaTempA", "(-3, 2)")]
    [InlineData("PlataformaTempB", "(3, 2)")]
    public void LandedPlatformGoesAndComesBack(string plataforma, string spawn)
    {
        // No platform before about 3 s; the copy then sits at its spawn point, printed as name,
        // tag, position; once landed on it lasts 0.4 s but not 0.5 s, and returns within 2.5 s.
        Assert.DoesNotContain(plataforma, Jogar("start", "wait 2.9", "look"));
        Assert.Contains($"{plataforma} {plataforma} {spawn}", Jogar("wait 0.1", "look"));
        Assert.Contains(plataforma, Jogar("touch Rato " + plataforma, "wait 0.4", "look"));
        Assert.DoesNotContain(plataforma, Jogar("wait 0.1", "look"));
        Assert.Contains(plataforma, Jogar("wait 2.5", "look"));
    }

    [Theory]
    [InlineData(50, "Queijo")]
    [InlineData(10, "Tempo")]
    [InlineData(20, "Vida")]
    public void DropperDropsByIdSpawn(int idSpawn, string premio)
    {
        UnityEngine.Random.source = new Dado(idSpawn);
        // Matching "name tag" rather than the bare name keeps the txtQueijos and txtTempo lines
        // from matching.
        Assert.DoesNotContain($"{premio} {premio}", Jogar("start", "wait 2.4", "look"));
        Jogar("wait 0.1");
        Assert.Equal(Posicao("spawnDistribuidorColetavel"), Posicao(premio));
    }

    [Fact]
    public void DropperMovesAndTurnsAtAWall()
    {
        Jogar("start", "wait 1");
        var x = Posicao("spawnDistribuidorColetavel").x;
        Jogar("wait 1");
        // 2 units left in 1 s, to three decimals; after the wall, found by its tag, it goes right,
        // checked as a range rather than exactly 2.
        Assert.Equal(x - 2, Posicao("spawnDistribuidorColetavel").x, 3);
        Jogar("touch spawnDistribuidorColetavel Distribuidor");
        x = Posicao("spawnDistribuidorColetavel").x;
        Jogar("wait 1");
        Assert.InRange(Posicao("spawnDistribuidorColetavel").x, x + 1.9, x + 2);
    }

    [Fact]
    public void CheeseOnTheFloorRots()
    {
        Jogar("start", "wait 2.5");
        var queijo = Host.Find("Queijo");
        // Plataforma is Chao's tag; the landed cheese lives 6.9 s more but not 7.
        Jogar("touch Queijo Plataforma", "wait 6.9");
        Assert.Contains(queijo, Engine.objects);
        Jogar("wait 0.1");
        Assert.DoesNotContain(queijo, Engine.objects);
    }

    [Fact]
    public void MouseCollectsCheese()
    {
        Jogar("start", "wait 2.5");
        var queijo = Host.Find("Queijo");
        Assert.Contains("cheese 1 |", Jogar("touch Rato Queijo"));
        // The cheese is already out of Engine.objects after the touch's single frame.
        Assert.DoesNotContain(queijo, Engine.objects);
    }

    [Theory]
    [InlineData(10, "Tempo", "time 78 | lives 3")]
    [InlineData(20, "Vida", "time 58 | lives 4")]
    public void PrizeAddsTimeOrLife(int idSpawn, string premio, string hud)
    {
        UnityEngine.Random.source = new Dado(idSpawn);
        Jogar("start", "wait 2.5");
        var objeto = Host.Find(premio);
        // Tempo adds 20 to the 58 s left; Vida adds a life and leaves the time at 58.
        Assert.Contains(hud, Jogar("touch Rato " + premio));
        Assert.DoesNotContain(objeto, Engine.objects);
    }

    [Fact]
    public void KeyboardMovesAndJumpsFromTheGround()
    {
        // Six frames pass but x is -0.5, not -0.6: Frame moves bodies before Update, so velocity
        // -5 moves the mouse only in the 5 frames after it appears: 5 × -5 × 0.02.
        Assert.Contains("Rato at (-0.5, 0) velocity (-5, 0) facing left", Jogar("start", "axis -1", "wait 0.1"));
        Jogar("axis 0", "touch Rato Plataforma");
        // Clears earlier output so only the jump's sound is compared.
        Sons();
        Assert.Contains("velocity (0, 6)", Jogar("jump"));
        Assert.Equal("sound audio[1]\n", Sons());
        // No gravity acts, so the first jump's velocity remains; the silence shows no second jump.
        Assert.Contains("velocity (0, 6)", Jogar("leave Rato Plataforma", "jump"));
        Assert.Equal("", Sons());
    }

    [Fact]
    public void ButtonsMoveAndJumpWithTheirFlags()
    {
        // The buttons move by position, not velocity: 6 frames (press's own and the wait's 5) × 5
        // × 0.02 = 0.6.
        Assert.Contains("Rato at (0.6, 0) velocity (0, 0) facing right Andando", Jogar("start", "press right", "wait 0.1"));
        Assert.Contains("facing left Andando", Jogar("release right", "press left", "wait 0.1"));
        var status = Jogar("release left");
        Assert.Contains("Rato at (0, 0)", status);
        Assert.EndsWith("Parado", status);
        Jogar("touch Rato Plataforma");
        Sons();
        Assert.Contains("velocity (0, 6) facing left Parado Pulando", Jogar("press jump", "wait 0.1"));
        Assert.Equal("sound audio[1]\n", Sons());
        // Landing again must clear the jump flag.
        Assert.DoesNotContain("ulando", Jogar("release jump", "leave Rato Plataforma", "touch Rato Plataforma"));
    }

    [Theory]
    [InlineData("PlataformaTempA")]
    [InlineData("PlataformaTempB")]
    [InlineData("Queijo")]
    public void LandingAllowsOneJumpAndLeavingEndsIt(string chao)
    {
        // By 5 s both platforms and a cheese exist, and landing on each counts as ground.
        Assert.Contains("velocity (0, 6)", Jogar("start", "wait 5", "touch Rato " + chao, "jump"));
        Assert.Contains("velocity (0, 6)", Jogar("leave Rato " + chao, "jump"));
    }

    [Fact]
    public void CatPatrolsBetweenCheckPoints()
    {
        Jogar("start", "wait 1");
        // 8 units at speed 2 take 4 s; the cat flips at checkPointB, stays about 1 s, then walks
        // back.
        Assert.Equal(new Vector3(-4, 0, 0), Posicao("Gato"));
        Assert.False(Host.Find("Gato").GetComponent<SpriteRenderer>().flipX);
        Jogar("wait 4.1");
        Assert.Equal(new Vector3(4, 0, 0), Posicao("Gato"));
        Assert.True(Host.Find("Gato").GetComponent<SpriteRenderer>().flipX);
        Jogar("wait 0.9");
        Assert.Equal(new Vector3(4, 0, 0), Posicao("Gato"));
        Jogar("wait 4.1");
        Assert.Equal(new Vector3(-4, 0, 0), Posicao("Gato"));
        Assert.False(Host.Find("Gato").GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void CatBitesUntilTheLastLife()
    {
        // One bite costs a life, plays audio[4] and moves the mouse to (0.06, 0.12); the third
        // ends the game.
        Assert.Contains("lives 2 | Rato at (0.06, 0.12)", Jogar("start", "touch Rato Gato"));
        Assert.Equal("sound audio[4]\n", Sons());
        Assert.Contains("lives 1 |", Jogar("touch Rato Gato"));
        Assert.Equal("scene GameOver", Jogar("touch Rato Gato"));
    }

    [Fact]
    public void CatEnteringTheZoneWarns()
    {
        // Only the cat sets the zone off: it then prints Aviso and plays audio[3].
        Jogar("start", "touch ZonaAviso Rato");
        Assert.Equal("", Sons());
        Jogar("touch ZonaAviso Gato");
        Assert.Equal("Aviso\nsound audio[3]\n", Sons());
    }

    [Fact]
    public void MouseOutOfViewGoesBackToTheOrigin()
    {
        Assert.Contains("Rato at (0.6, 0)", Jogar("start", "press right", "wait 0.1", "release right"));
        // After moving right to 0.6, leaving view returns the mouse to (0, 0).
        Assert.Contains("Rato at (0, 0)", Jogar("lost"));
    }
}
