/*
 * Draws the user ID and password stored in PlayerPrefs as black labels in the lower middle of the
 * screen, rereading both on every OnGUI call.
 */
using System;

[System.Serializable]
public class textiduser : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnGUI()
    {
        // getlogosstring is refreshed on each pass from the Gems key but is not drawn here.
        this.getlogosstring = UnityEngine.PlayerPrefs.GetInt("Gems").ToString();
        UnityEngine.GUIStyle MyStyle = UnityEngine.GUI.skin.GetStyle("Label");
        MyStyle.alignment = UnityEngine.TextAnchor.UpperCenter;
        System.String TextId = UnityEngine.PlayerPrefs.GetString("RegUser");
        System.String Textpass = UnityEngine.PlayerPrefs.GetString("Regpass");
        // On a 1080-pixel-high screen, y = 540 + 270 - 25 = 785, which is 25 pixels above the
        // password label.
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150, UnityEngine.Screen.height / 2 + UnityEngine.Screen.height / 4 - 25, 300, 200), "<color=black><size=30>ID: </size></color>" + "<color=black><size=30>" + TextId + "</size></color>");
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 200, UnityEngine.Screen.height / 2 + UnityEngine.Screen.height / 4, 300, 100), "<color=black><size=30>Pasword: </size></color>" + "<color=black><size=30>" + Textpass + "</size></color>");
    }
    public string getlogosstring = System.String.Empty;
    
    public virtual void Main()
    {
    }
}
