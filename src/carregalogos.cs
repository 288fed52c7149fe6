using System;

[System.Serializable]
public class carregalogos : UnityEngine.MonoBehaviour
{
    public carregalogos()
    {
        URLgetlogos = "http://logos.example/getlogos.php";
        formNick = System.String.Empty;
        formPassword = System.String.Empty;
        formText = System.String.Empty;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public string Logostext;
    public int Logosint = new int();
    public string URLgetlogos = new string(new char[]{});
    private System.String formNick = System.String.Empty;
    private System.String formPassword = System.String.Empty;
    private System.String formText = System.String.Empty;
    
    public virtual void Main()
    {
    }
}
