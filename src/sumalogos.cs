/*
 * Sends the gem count saved in PlayerPrefs to a server once, when the component starts, and maps
 * the reply to a status message. Start runs as a coroutine: it builds a GET URL, waits for the
 * request, then logs the error or the reply. Unrecognized replies leave LoadOutText unchanged.
 */
using System;

[System.Serializable]
public class sumalogos : UnityEngine.MonoBehaviour
{
    public virtual System.Collections.IEnumerator Start()
    {
        this.Logos = UnityEngine.PlayerPrefs.GetInt("Gems");
        // User and password are URL-escaped; Logos is an int, so a count of 12 is appended as
        // Logos=12.
        tempURL = URL + "?User=" + UnityEngine.WWW.EscapeURL(UnityEngine.PlayerPrefs.GetString("RegUser")) + "&Pass=" + UnityEngine.WWW.EscapeURL(UnityEngine.PlayerPrefs.GetString("Regpass")) + "&Logos=" + Logos;
        UnityEngine.MonoBehaviour.print("logos enviats");
        UnityEngine.MonoBehaviour.print(URL);
        UnityEngine.WWW w = new UnityEngine.WWW(tempURL);
        // Start resumes here only after the request completes, so error and text are final below.
        yield return w;
        if (w.error != null)
        {
            UnityEngine.MonoBehaviour.print(w.error);
        }
        else
        {
            // The checks are separate ifs, but the reply can equal only one literal, so at most
            // one message is set.
            if (w.text == "logos actualitzats")
            {
                LoadOutText = "Correcte logos actualitzats";
            }
            if (w.text == "Correcte")
            {
                UnityEngine.MonoBehaviour.print("Logging In...");
                LoadOutText = "Conectant...";
            }
            if (w.text == "error")
            {
                LoadOutText = "Clau incorrecte";
            }
            if (w.text == "No User")
            {
                LoadOutText = "Usuari no trobat";
            }
            if (w.text == "ILLEGAL REQUEST")
            {
                LoadOutText = "Error de servidor";
            }
            if (w.text == "Registered")
            {
                UnityEngine.MonoBehaviour.print("Usuari creat, conectant...");
                LoadOutText = "Creant usuari, conectant...";
            }
            if (w.text == "ERROR")
            {
                LoadOutText = "Login Error. Reinici";
            }
            UnityEngine.MonoBehaviour.print(w.text);
            formText = w.text;
            w.Dispose();
        }
    }
    public int Logos;
    public string URL = "http://logos.example/logos.php";
    private string tempURL = string.Empty;
    private System.String LoadOutText = System.String.Empty;
    private System.String formText = System.String.Empty;
    
    public virtual void Main()
    {
    }
}
