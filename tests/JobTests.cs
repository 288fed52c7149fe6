// Each job run as the example runs it, against the server stand-in on a free loopback port.
// The engine stand-in's state is static, so these tests stay in one class and run one at a time.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class JobTests
{
    static readonly string server;

    static JobTests()
    {
        // Binding port 0 lets the system pick a free loopback port, which is then freed for the
        // server. GAME_SERVER is set so that Program.Point and the server use the same address.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        Server.Start(server);
        Environment.SetEnvironmentVariable("GAME_SERVER", server);
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from empty prefs.
    /// Server.accounts is never cleared, so each test uses its own account names.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
    }

    static string Screens(Action run)
    {
        // This captures Console.Out, which receives each changed screen from Frame and the scene
        // line from Main; Console.Out is not restored afterwards.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        run();
        return output.ToString();
    }

    static string Launch(params string[] args)
    {
        return Screens(() => Program.Main(args));
    }

    [Fact]
    public void FirstLaunchRegistersAndSendsProgress()
    {
        // Progress stored before the first launch is what the new account should receive: Gems as
        // its logos, and level 2's score and stars.
        PlayerPrefs.SetInt("Gems", 7);
        PlayerPrefs.SetInt("Score2", 50);
        PlayerPrefs.SetInt("Level.002.StarsCount", 3);
        string output = Launch();
        string id = PlayerPrefs.GetString("RegUser");
        Assert.Matches("^[0-9]{6}$", id);
        Account account = Server.accounts[id];
        Assert.Equal(PlayerPrefs.GetString("Regpass"), account.key);
        Assert.Equal(5, PlayerPrefs.GetInt("Lifes"));
        Assert.Equal(7, account.logos);
        Assert.Equal(new[] { 50, 3 }, Assert.Single(account.levels).Value);
        Assert.Contains("scene: SceneLoader", output);
    }

    [Fact]
    public void RegistrarFormRegistersTypedNameAndRefusesTakenOne()
    {
        Assert.Contains("scene: SceneLoader", Launch("register", "anna", "k1"));
        Assert.Equal("anna", PlayerPrefs.GetString("RegUser"));
        Assert.Equal("k1", Server.accounts["anna"].key);
        // Cleared prefs make the second launch act as a new device, so the server, which already
        // holds "anna", answers the register with ERROR.
        PlayerPrefs.DeleteAll();
        string output = Launch("register", "anna", "k2");
        Assert.Contains("Login Error. Reinici", output);
        Assert.Contains("scene: login", output);
        Assert.Equal("k1", Server.accounts["anna"].key);
    }

    [Fact]
    public void ReturningLaunchLoadsLogos()
    {
        Server.accounts["joan"] = new Account { key = "j", logos = 12 };
        PlayerPrefs.SetString("RegUser", "joan");
        PlayerPrefs.SetString("Regpass", "j");
        Assert.Contains("scene: game", Launch());
        Assert.Equal(12, PlayerPrefs.GetInt("Gems"));
    }

    [Fact]
    public void LoginRecoversAccount()
    {
        // The "+" in the key tests that it reaches the server escaped, because an unescaped "+" in
        // a query string is read as a space.
        Account maria = new Account { key = "m+2", logos = 9 };
        maria.levels[1] = new[] { 100, 2 };
        maria.levels[3] = new[] { 300, 3 };
        Server.accounts["maria"] = maria;
        PlayerPrefs.SetString("Usuarireserva", "vell");
        PlayerPrefs.SetString("Passreserva", "321");
        string output = Launch("login", "maria", "m+2");
        Assert.Equal(9, PlayerPrefs.GetInt("Gems"));
        // The server answers levels 1 to 3 as "100,,300", so level 2 gets no entry and Score2
        // reads the default 0.
        Assert.Equal(100, PlayerPrefs.GetInt("Score1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Score2"));
        Assert.Equal(300, PlayerPrefs.GetInt("Score3"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level.001.StarsCount"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level.003.StarsCount"));
        Assert.Equal(4, PlayerPrefs.GetInt("OpenLevel"));
        Assert.Equal("100", Program.login.dades.text);
        Assert.Contains("scene: SceneLoader", output);
        // The saved backup pair should appear on screen as two neighbouring items, joined by
        // Frame's " | ".
        Assert.Contains("ID: vell | Clau: 321", output);
    }

    [Theory]
    [InlineData("pere", "wrong", "Clau incorrecte")]
    [InlineData("ningu", "p", "Usuari no trobat")]
    [InlineData("", "p", "Error de servidor")]
    public void LoginRefused(string name, string key, string shown)
    {
        Server.accounts["pere"] = new Account { key = "p" };
        string output = Launch("login", name, key);
        Assert.Contains(shown, output);
        // Nothing follows the scene line: since no scene was asked for, Main stops after the login
        // scene.
        Assert.EndsWith("scene: " + Environment.NewLine, output);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("RegUser"));
    }

    [Fact]
    public void GameSceneShowsIdAndSendsLogos()
    {
        Server.accounts["rosa"] = new Account { key = "r&1", logos = 3 };
        PlayerPrefs.SetString("RegUser", "rosa");
        PlayerPrefs.SetString("Regpass", "r&1");
        PlayerPrefs.SetInt("Gems", 20);
        // Runs only the game scene, with the account taken from prefs; the 20 gems replace the
        // server's 3 logos.
        Assert.Contains("ID: rosa | Pasword: r&1", Screens(Program.GameScene));
        Assert.Equal(20, Server.accounts["rosa"].logos);
    }

    [Fact]
    public async Task ServerRefusesWhatMatchesNoAccount()
    {
        Server.accounts["lluis"] = new Account { key = "l", logos = 4 };
        HttpClient client = new HttpClient { BaseAddress = new Uri(server) };
        Assert.Equal("ILLEGAL REQUEST", await client.GetStringAsync("Login.php?User=lluis&Pass=l&Act=Delete"));
        // A request with no Act is refused too, because a null Act is neither Login nor Register.
        Assert.Equal("ILLEGAL REQUEST", await client.GetStringAsync("Login.php?User=lluis&Pass=l"));
        // A wrong key reads no logos and changes none, so the 4 stays.
        Assert.Equal(string.Empty, await client.GetStringAsync("getlogos.php?User=lluis&Pass=x"));
        Assert.Equal("error", await client.GetStringAsync("logos.php?User=lluis&Pass=x&Logos=0"));
        Assert.Equal("No User", await client.GetStringAsync("logos.php?User=ningu&Pass=l&Logos=0"));
        Assert.Equal(4, Server.accounts["lluis"].logos);
    }
}
