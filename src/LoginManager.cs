/*
 * Runs the first-launch account flow with Unity's immediate-mode GUI. With no stored account it
 * creates a random numeric account; otherwise it shows a login form, or loads the "game" scene
 * directly when RegUser is already saved in PlayerPrefs. Login and Register both go through
 * Action, which sends the credentials as query parameters to URL and branches on the exact reply
 * text. A "Correcte" reply stores the account and starts three downloads whose progress Update
 * averages, while "Registered" plays a timed status sequence, stores the generated account and
 * uploads gems and scores. LoadOut switches OnGUI between the form window and a status box showing
 * LoadOutText.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

[System.Serializable]

public class LoginManager : MonoBehaviour {
	
	/// <summary>
	/// formNick and formPassword back the login text fields, but carregalogos and enviarlogos
	/// overwrite them with the stored account before building their requests.
	/// </summary>
	string formNick = string.Empty;
	string formPassword = string.Empty;
	/// <summary>
	/// The R-prefixed fields hold the registration form, which Login fills with generated values
	/// before the first Register request.
	/// </summary>
	string RformNick = string.Empty;
	string RformPassword = string.Empty;
	string Remail = string.Empty;
	string TRformPassword = string.Empty;
	public GUISkin guiSkin;
	public GUIStyle guiStyle;
	public GUIStyle guiStyle2;
	public bool LoadOut = false;
	public string LoadOutText = string.Empty;
	public string formText = string.Empty;
	public string idusuari;
	public string clauusuari;
	public bool registre;
	public bool registreurl;
	public string URL = "http://gameserver.example/Login.php"; 
	public string URL2 = "http://gameserver.example/rebrepunts.php";
	public string URL3 = "http://gameserver.example/rebreestrelles.php";
	public string URL4 = "http://gameserver.example/enviapuntuacionsgenerals.php";
	public string URLgetlogosenvia = "http://gameserver.example/logos.php"; 
	/// <summary>
	/// Each progress field is set to a finished request's progress times 100, so a completed
	/// download contributes 100 to the average in Update.
	/// </summary>
	public float wlogosprogres;
	public float w2progres;
	public float w3progres;
	public string URLgetlogos =  "http://gameserver.example/getlogos.php"; 
	public string Logostext;
	public int Logosint;
	Rect textrect = new Rect(10,150,200,200);
	public AsyncOperation async;
	[System.NonSerialized] public static System.Object scene;
	public bool DoLogin;
	public GameObject textedades;
	public GameObject textetext;
	public Text dades;
	public Text texte;
	
	/// <summary>
	/// Chooses the startup path from PlayerPrefs: with neither RegUser nor butocliqued stored,
	/// DoLogin stays false and the window runs the registration branch; otherwise the login form is
	/// used, and a stored RegUser also starts the gem download and loads the game scene at once.
	/// </summary>
	void Start(){
		dades = textedades.GetComponent<Text>();
		texte = textetext.GetComponent<Text>();
		textedades.SetActive(false);
		textetext.SetActive(false);
		string butocliqued = PlayerPrefs.GetString("butocliqued");
		
		if(PlayerPrefs.GetString("RegUser")==string.Empty && butocliqued == string.Empty){
			print("reguser = null, carrega OnGUI");
			registreurl = false;
			DoLogin = false;
		}
		else{
			DoLogin = true;
			if(PlayerPrefs.GetString("RegUser")!=string.Empty){
				StartCoroutine(carregalogos());
				LoadOut = true;
				SceneManager.LoadScene("game");
				print("carrega home linia 72");
			}
		}
		
	}
	
	void Update(){
		// Example: two downloads finished and one not yet gives (100+100+0)/3 ≈ 66.7, so
		// SceneLoader loads only after all three have set 100.
		float progreswpacks =(wlogosprogres+w2progres+w3progres)/3;
		print(progreswpacks);
		// The average is shown and acted on only after a login attempt has activated textedades in
		// Action.
		if(textedades.active == true){
			dades.text = progreswpacks.ToString();
			if(progreswpacks == 100) SceneManager.LoadScene("SceneLoader");
		}
		
	}
	
	
	
	/// <summary>
	/// Scales fonts to screen height against a 600-pixel reference: on a 1200-pixel screen
	/// ratioHeight is 2, text fields get size 36 and guiStyle2 gets (int)57.6 = 57.
	/// </summary>
	void OnGUI()
	{
		float ReferenceHeight = 600; // to design...
		float ratioHeight = Screen.height / ReferenceHeight;
		float DefaultFontSize = 18; // to design...
		int CalculatedFontSize = Mathf.RoundToInt(DefaultFontSize * ratioHeight);
		GUI.skin = guiSkin;
		GUI.skin.textField.fontSize = CalculatedFontSize;
		GUI.skin.textArea.fontSize = CalculatedFontSize;
		guiStyle.fontSize = CalculatedFontSize;
		guiStyle2.fontSize = (int)(CalculatedFontSize * 1.6f);
		if(LoadOut == false){
			// The window starts a sixth of the width in and a third down, spans two thirds of the
			// width, and Login draws its contents.
			GUI.Window(0,new Rect(Screen.width/6,Screen.height/3,Screen.width/2+Screen.width/6,Screen.height/2),Login,"",guiStyle2);
		}
		else{
			GUIStyle myStyleD;
			// GetStyle returns the skin's own Label style object, so this alignment change applies
			// to later labels drawn with guiSkin as well.
			myStyleD = GUI.skin.GetStyle("Label");
			myStyleD.alignment = TextAnchor.UpperCenter;
			GUI.Box(new Rect(Screen.width/6,Screen.height/3,Screen.width/2+Screen.width/6,Screen.height/8),LoadOutText,guiStyle2);
		}
		// These keys are only read and displayed here; nothing in this class writes them.
		string SavedName = PlayerPrefs.GetString("Usuarireserva");
		string SavedPass = PlayerPrefs.GetString("Passreserva");
		GUI.Label(new Rect(Screen.width/10,Screen.height/80+CalculatedFontSize,300,150),"<color=black></color>" + "<color=black>" + "Dades d'usuari anterior" + "</color>", guiStyle);
		GUI.Label(new Rect(Screen.width/10,Screen.height/80+CalculatedFontSize*2,300,150),"<color=black></color>" + "<color=black>"+"Guardeules si voleu recuperar" + "</color>",guiStyle);
		GUI.Label(new Rect(Screen.width/10,Screen.height/80+CalculatedFontSize*3,300,150),"<color=black></color>" + "<color=black>"+"la partida en cas de borrar el joc" + "</color>",guiStyle);
		GUI.Label(new Rect(Screen.width/2-100,Screen.height/80+CalculatedFontSize*5,300,150),"<color=black>" + "ID: " + "</color>"+"<color=black>" +SavedName+ "</color>",guiStyle2);
		GUI.Label(new Rect(Screen.width/2-100,Screen.height/80+CalculatedFontSize*7,300,150),"<color=black>" + "Clau: "+ "</color>"+"<color=black>" +SavedPass +"</color>",guiStyle2);
		GUI.Label(new Rect(Screen.width/2-150,Screen.height/80+CalculatedFontSize*26,300,150),"<color=black>" + "Les vostres dades es troben" + "</color>", guiStyle);
		GUI.Label(new Rect(Screen.width/2-150,Screen.height/80+CalculatedFontSize*27,300,150),"<color=black>" + "a Configuració/Login. Guardeules"+ "</color>", guiStyle);
	}
	
	
	
	/// <summary>
	/// Window callback for GUI.Window; DoLogin picks between the login form and the registration
	/// path.
	/// </summary>
	void Login(int id)
	{
		if(DoLogin == true){
			
			GUILayout.BeginVertical();
			float ReferenceHeight = 650; // to design...
			float ratioHeight = Screen.height / ReferenceHeight;
			float DefaultFontSize = 18; // to design...
			// Uses a 650-pixel reference instead of OnGUI's 600, so on a 1300-pixel screen fields
			// get size 36 and buttons (int)64.8 = 64.
			int CalculatedFontSize = Mathf.RoundToInt(DefaultFontSize * ratioHeight);
			GUI.skin = guiSkin;
			GUI.skin.textField.fontSize = CalculatedFontSize;
			GUI.skin.textArea.fontSize = CalculatedFontSize;
			guiStyle.fontSize = CalculatedFontSize;
			guiStyle2.fontSize = (int) (CalculatedFontSize * 1.5f);
			GUI.skin.button.fontSize = (int) (CalculatedFontSize * 1.8f);
			GUI.skin.label.fontSize = CalculatedFontSize;
			GUILayout.Box("Dades d'Usuari",guiStyle2);
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label("NOM:",GUILayout.Width(Screen.width/4));
			
			// The second argument is the maximum length: Screen.height/2 characters here, while
			// the password field allows Screen.height/50*3, e.g. 600/50*3 = 36 with integer
			// division.
			formNick = GUILayout.TextField(formNick,(Screen.height/2),GUILayout.Width(Screen.width/2),GUILayout.Height (Screen.height/50*3));
			
			GUILayout.EndHorizontal();
			GUILayout.Space (10);
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label("CLAU:",GUILayout.Width(Screen.width/4));
			
			formPassword = GUILayout.TextField(formPassword,(Screen.height/50*3),GUILayout.Width(Screen.width/2),GUILayout.Height (Screen.height/50*3));
			
			GUILayout.EndHorizontal();
			GUILayout.Space (10);
			GUILayout.BeginHorizontal();
			GUILayout.Space(5);
			if(GUILayout.Button("Conectar",GUILayout.Width(Screen.width *0.65f), GUILayout.Height(Screen.height/10))){
				StartCoroutine(Action("Login"));
				
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}
		else{
			// Runs once per session because registre is set before the request starts; later
			// repaints of the window only draw the form.
			if(!registre && PlayerPrefs.GetString("RegUser")==string.Empty && PlayerPrefs.GetInt("butocliqued")==0){
				// Random.Range with integer bounds excludes the upper bound, so the nick is six
				// digits from 100000 to 999998 and the password five digits.
				idusuari = UnityEngine.Random.Range(100000,999999).ToString();
				clauusuari = UnityEngine.Random.Range(10000,99999).ToString();
				print(idusuari);
				RformNick  = idusuari;
				RformPassword = clauusuari;
				registre = true;
				StartCoroutine(Action("Register"));
			}
			
			GUI.skin = guiSkin;
			GUILayout.Box("REGISTRAR");
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label("NOM:");
			RformNick = GUILayout.TextField(RformNick,20,GUILayout.Width(150),GUILayout.Height (35));
			
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label("CLAU:");
			RformPassword = GUILayout.TextField(RformPassword,20,GUILayout.Width(150),GUILayout.Height(35));
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			// Action builds a Register URL only while registreurl is false; after the automatic
			// request above has set it, this button's coroutine ends without sending anything.
			if(GUILayout.Button("REGISTRAR")){
				StartCoroutine(Action("Register"));
				
			}
			
		}
	}
	/// <summary>
	/// Sends Login or Register as a GET request with User, Pass and Act parameters and compares the
	/// whole reply text against fixed strings; any other reply only updates formText.
	/// </summary>
	IEnumerator Action(string Act)
	{
		WWWForm form = new WWWForm();
		string tempURL = null;
		
		if(Act == "Login"){
			textedades.SetActive(true);
			textetext.SetActive(true);
			tempURL = URL + "?User="+WWW.EscapeURL(formNick)+"&Pass="+WWW.EscapeURL(formPassword)+"&Act="+ Act;
		}
		else if (!registreurl){
			tempURL = URL + "?User="+WWW.EscapeURL(RformNick)+"&Pass="+WWW.EscapeURL(RformPassword)+"&Act="+ Act;
			registreurl = true;
		}
		// Reached for a Register call after one was already sent.
		if(tempURL == null) yield break;
		
		WWW w = new WWW(tempURL);
		yield return w;
		
		// A request error is only printed; the reply comparisons below still run on whatever text
		// came back.
		if (w.error != null) {
			print (w.error);
		}
		
		formText = w.text;
		string textes = w.text;
		
		yield return w;
		// Saves the login form values as the account, then starts the three downloads whose
		// progress Update watches before switching to SceneLoader.
		if(textes == "Correcte"){
			LoadOut = true;
			PlayerPrefs.SetString("RegUser", formNick);
			PlayerPrefs.SetString("Regpass", formPassword);
			PlayerPrefs.SetInt("Lauched",1);
			PlayerPrefs.SetInt("Lifes", 1);
			PlayerPrefs.Save();
			StartCoroutine(carregalogos());
			StartCoroutine(rebrepunts());
			StartCoroutine(rebreestrelles());
		}
		// Each failure reply shows its message in the status box for three seconds, then clearing
		// LoadOut brings the form back.
		if(w.text == "error"){
			LoadOut = true;
			LoadOutText = "Clau incorrecte";
			yield return new WaitForSeconds(3);
			LoadOut = false;
		}
		if(w.text == "No User"){
			LoadOut = true;
			LoadOutText = "Usuari no trobat";
			yield return new WaitForSeconds(3);
			LoadOut = false;
		}
		if(w.text == "ILLEGAL REQUEST"){
			LoadOut = true;
			LoadOutText = "Error de servidor";
			yield return new WaitForSeconds(3);
			LoadOut = false;
		}
		// The status lines take 2+2+2+2+2+1 = 11 seconds before the generated credentials are
		// stored; enviapuntuacions later loads SceneLoader itself.
		if(w.text =="Registered"){
			print("Usuari creat");
			LoadOut = true;
			LoadOutText = "<color=black><size=15>" + "Usuari creat..."+"</size></color>";
			yield return new WaitForSeconds(2);
			LoadOutText = "<color=black><size=15>" + "Ajustant el rellotge..."+"</size></color>";
			yield return new WaitForSeconds(2);
			LoadOutText = "<color=black><size=15>" + "Netejant la plaça..."+"</size></color>";
			yield return new WaitForSeconds(2);
			LoadOutText = "<color=black><size=15>" + "Provant les llums..."+"</size></color>";
			yield return new WaitForSeconds(2);
			LoadOutText = "<color=black><size=15>" + "Posant ferradures als cavallets..."+"</size></color>";
			yield return new WaitForSeconds(2);
			LoadOutText = "<color=black><size=15>" + "Contant els fuets..."+"</size></color>";
			yield return new WaitForSeconds(1);
			PlayerPrefs.SetString("RegUser", RformNick);
			PlayerPrefs.SetString("Regpass", RformPassword);
			PlayerPrefs.SetInt("Lifes",5);
			PlayerPrefs.Save();
			StartCoroutine(enviarlogos());
			StartCoroutine(enviapuntuacions());
		}
		// This reply reloads the login scene after three seconds instead of returning to the form.
		if(w.text == "ERROR"){
			LoadOut = true;
			LoadOutText = "Login Error. Reinici";
			yield return new WaitForSeconds(3);
			SceneManager.LoadScene("login");
		}
		w.Dispose ();
	}
	
	/// <summary>
	/// Uploads the locally stored Gems count for the stored account; the reply is awaited but not
	/// read.
	/// </summary>
	IEnumerator enviarlogos()
	{
		formNick = PlayerPrefs.GetString("RegUser");
		formPassword = PlayerPrefs.GetString("Regpass");
		int Logos = PlayerPrefs.GetInt("Gems");
		string tempURLlogosenvia = URLgetlogosenvia + "?User="+WWW.EscapeURL(formNick)+"&Pass="+WWW.EscapeURL(formPassword)+"&Logos="+Logos;
		WWW wlogosenvia = new WWW(tempURLlogosenvia);
		wlogosenvia = new WWW(tempURLlogosenvia);
		yield return wlogosenvia;
	}
	
	/// <summary>
	/// Downloads the account's gem count into Gems: an empty reply stores 0, and any other text
	/// must parse as an integer, otherwise int.Parse throws and the coroutine stops before saving.
	/// </summary>
	IEnumerator carregalogos(){
		formNick = PlayerPrefs.GetString("RegUser");
		formPassword = PlayerPrefs.GetString("Regpass");
		string tempURLlogos = URLgetlogos + "?User="+WWW.EscapeURL(formNick)+"&Pass="+WWW.EscapeURL(formPassword);
		WWW wlogos = new WWW(tempURLlogos);
		yield return wlogos;
		print ("wlogos: "+ wlogos.text);
		if (wlogos.error != null) {
			print(wlogos.error);
		}
		else {
			Logostext = wlogos.text;
			print("Logostext: "+ Logostext);
			if(Logostext != string.Empty){
				Logosint = int.Parse(Logostext);
			}
			else{
				Logosint = 0;
			}
			// Set only on the success path, so if this request reports an error the average in
			// Update stays below 100.
			wlogosprogres = wlogos.progress*100;
			PlayerPrefs.SetInt("Gems",Logosint);
			PlayerPrefs.Save();
			formText = wlogos.text;
			wlogos.Dispose ();
		}
	}
	
	/// <summary>
	/// The reply is a comma-separated score list starting at level 1: "120,80," stores Score1=120
	/// and Score2=80, skips the empty last item and leaves OpenLevel at 3.
	/// </summary>
	IEnumerator rebrepunts()
	{
		WWWForm form2 = new WWWForm();
		string tempURL2 = null;
		string usuari = PlayerPrefs.GetString("RegUser");
		tempURL2 = URL2 + "?User="+WWW.EscapeURL(usuari);
		print(tempURL2);
		WWW w2 = new WWW(tempURL2);
		
		yield return w2;
		string[] szSplited = w2.text.Split(',');
		int arraylenght = szSplited.Length;
		print("arraylenght "+arraylenght);
		print("w2 "+ w2.text);
		for(int i = 0; i<arraylenght;i++){
			string punts = string.Empty;
			int puntsnum = 0;
			if(szSplited[i]!= null){
				punts = szSplited[i];
				Debug.Log("var punts"+punts);
				if(punts != string.Empty){
					puntsnum = int.Parse(punts);
					PlayerPrefs.SetInt("Score"+(1+i),puntsnum);
					PlayerPrefs.SetInt("OpenLevel",2+i);
					print("OpenLevel en rebreepunts: "+ PlayerPrefs.GetInt ("OpenLevel"));
					PlayerPrefs.Save();
				}
			}
		}
		// Set even when the request failed, since no error check precedes it.
		w2progres = w2.progress*100;
		print(w2progres);
	}
	
	/// <summary>
	/// Same layout as rebrepunts but for star counts; "{0:000}" pads the level, so level 12 becomes
	/// Level.012.StarsCount.
	/// </summary>
	IEnumerator rebreestrelles()
	{
		WWWForm form3 = new WWWForm();
		string tempURL3 = null;
		string usuari = PlayerPrefs.GetString("RegUser");
		tempURL3 = URL3 + "?User="+WWW.EscapeURL(usuari);
		print(tempURL3);
		WWW w3 = new WWW(tempURL3);
		yield return w3;
		print("w3 "+ w3.text);
		string[] szSplited3 = w3.text.Split(',');
		int arraylenght2 = szSplited3.Length;
		
		for(int i = 0; i<arraylenght2;i++){
			if(szSplited3[i]!= string.Empty){
				string estrella = szSplited3[i];
				if(estrella != string.Empty){
					int estrellanum = int.Parse(estrella);
					PlayerPrefs.SetInt("Level."+string.Format("{0:000}",(1+i))+".StarsCount",estrellanum);
					// Both download coroutines write OpenLevel, so the one that finishes last
					// decides its value.
					PlayerPrefs.SetInt("OpenLevel",2+i);
					PlayerPrefs.Save();
				}
			}
		}
		w3progres = w3.progress*100;
		print(w3progres);
	}
	
	/// <summary>
	/// Walks indexes 0 to 100, sending one request per level with a non-zero score and awaiting
	/// each before the next; after index 100 it waits two seconds and loads SceneLoader.
	/// </summary>
	IEnumerator enviapuntuacions()
	{
		List<int> puntuacions = new List<int>();
		
		List<int> estrelles = new List<int>();
		
		for(int i = 0; i<=100; i++){
			puntuacions.Add(PlayerPrefs.GetInt("Score"+i));
			estrelles.Add(PlayerPrefs.GetInt("Level."+string.Format("{0:000}",i)+".StarsCount",0));
			int nivell = i;
			// puntuacions[i] is the value just added, since both lists grow by exactly one entry
			// per pass.
			if(puntuacions[i]!= 0){
				WWWForm form4 = new WWWForm();
				string tempURL4 = null;
				string usuari = PlayerPrefs.GetString("RegUser");
				tempURL4 = URL4 + "?User="+WWW.EscapeURL(usuari)+"&Punts="+puntuacions[i]+"&Estrelles="+estrelles[i]+"&Nivell="+nivell;
				WWW w4 = new WWW(tempURL4);
				yield return w4;
			}
			if(i == 100){
				yield return new WaitForSeconds(2);
					SceneManager.LoadScene("SceneLoader");
				
			}
		}
	}
	
}
