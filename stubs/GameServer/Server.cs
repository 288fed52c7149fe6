// Stand-in for the game's server: the PHP pages that the scripts call, answering from accounts kept in memory.
// It listens on GAME_SERVER (default http://127.0.0.1:8080/).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class Account
{
    public string key;
    public int logos;
    public readonly Dictionary<int, int[]> levels = new Dictionary<int, int[]>(); // level: score, stars
}

public static class Server
{
    public static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();

    public static void Main()
    {
        string prefix = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8080/";
        Start(prefix);
        Console.WriteLine("listening on " + prefix);
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start(string prefix)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    string answer;
                    lock (accounts) answer = Answer(context.Request.Url.Segments.Last(), context.Request.QueryString);
                    byte[] body = Encoding.UTF8.GetBytes(answer ?? string.Empty);
                    if (answer == null) context.Response.StatusCode = 404;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }

    static string Answer(string page, NameValueCollection query)
    {
        string user = query["User"];
        Account account;
        accounts.TryGetValue(user ?? string.Empty, out account);
        switch (page)
        {
            case "Login.php":
                string pass = query["Pass"], act = query["Act"];
                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pass)) return "ILLEGAL REQUEST";
                if (act == "Login") return Check(account, pass);
                if (act != "Register") return "ILLEGAL REQUEST";
                if (account != null) return "ERROR";
                accounts[user] = new Account { key = pass };
                return "Registered";
            case "getlogos.php":
                return account != null && account.key == query["Pass"] ? account.logos.ToString() : string.Empty;
            case "logos.php":
                string login = Check(account, query["Pass"]);
                if (login != "Correcte") return login;
                account.logos = int.Parse(query["Logos"]);
                return "logos actualitzats";
            case "enviapuntuacionsgenerals.php":
                if (account != null) account.levels[int.Parse(query["Nivell"])] = new[] { int.Parse(query["Punts"]), int.Parse(query["Estrelles"]) };
                return string.Empty;
            case "rebrepunts.php":
            case "rebreestrelles.php":
                if (account == null || account.levels.Count == 0) return string.Empty;
                int column = page == "rebrepunts.php" ? 0 : 1;
                return string.Join(",", Enumerable.Range(1, account.levels.Keys.Max())
                    .Select(level => account.levels.TryGetValue(level, out int[] entry) ? entry[column].ToString() : string.Empty));
        }
        return null;
    }

    static string Check(Account account, string pass)
    {
        if (account == null) return "No User";
        return account.key == pass ? "Correcte" : "error";
    }
}
