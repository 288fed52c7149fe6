/*
 * Declares fields for a count, text and endpoint; Start, Update and Main are empty, so nothing
 * here reads them.
 */
using System;

[System.Serializable]
public class carregalogos : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public string Logostext;
    public int Logosint;
    /// <summary>
    /// Public, so serialized values replace this default.
    /// </summary>
    public string URLgetlogos = "http://logos.example/getlogos.php";
    private System.String formNick = System.String.Empty;
    private System.String formPassword = System.String.Empty;
    private System.String formText = System.String.Empty;
    
    public virtual void Main()
    {
    }
}
