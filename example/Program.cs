// The engine's part: loads the login scene, runs its frames, then the scene that it asks for.
// Arguments: none, "login NAME KEY" or "register NAME KEY". The server is GAME_SERVER (default http://127.0.0.1:8080/).
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Static so that code running after Main returns, such as the tests, can still read the login
    /// script's fields.
    /// </summary>
    public static LoginManager login;

    public static void Main(string[] args)
    {
        // This must come before the form is filled, because NewScene empties GUI.typing and
        // GUI.clicking.
        Engine.NewScene();
        if (args.Length == 3)
        {
            // What the Configuració/Login screen's button leaves behind.
            if (args[0] == "login") PlayerPrefs.SetString("butocliqued", "1");
            else PlayerPrefs.SetInt("butocliqued", 1);
            // Keyed by the label shown before each field, since GUILayout.TextField takes the
            // typed text for the last label and then drops it.
            GUI.typing["NOM:"] = args[1];
            GUI.typing["CLAU:"] = args[2];
            // Any first word except "login" clicks REGISTRAR.
            GUI.clicking = args[0] == "login" ? "Conectar" : "REGISTRAR";
        }
        login = new GameObject().AddComponent<LoginManager>();
        // Point keeps only the part after the last slash, so "a/b/Login.php" becomes the server
        // address plus "Login.php".
        login.URL = Point(login.URL);
        login.URL2 = Point(login.URL2);
        login.URL3 = Point(login.URL3);
        login.URL4 = Point(login.URL4);
        login.URLgetlogosenvia = Point(login.URLgetlogosenvia);
        login.URLgetlogos = Point(login.URLgetlogos);
        login.textedades = new GameObject();
        login.textedades.AddComponent<Text>();
        login.textetext = new GameObject();
        login.textetext.AddComponent<Text>();
        login.guiStyle = new GUIStyle();
        login.guiStyle2 = new GUIStyle();
        Run();
        string asked = SceneManager.sceneAsked;
        Console.WriteLine("scene: " + asked);
        // Only these two scene names lead to the game scene; a null or other name ends the
        // program.
        if (asked == "game" || asked == "SceneLoader") GameScene();
    }

    public static void GameScene()
    {
        Engine.NewScene();
        GameObject player = new GameObject();
        player.AddComponent<textiduser>();
        sumalogos logos = player.AddComponent<sumalogos>();
        logos.URL = Point(logos.URL);
        Run();
    }

    static void Run()
    {
        // The loop always runs at least one frame, and it ends at the first frame that has no
        // coroutine running when it starts or when it ends.
        while (Engine.Frame())
        {
        }
    }

    static string Point(string url)
    {
        // The address must end in a slash, because the page name is appended directly.
        string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8080/";
        return server + url.Substring(url.LastIndexOf('/') + 1);
    }
}
