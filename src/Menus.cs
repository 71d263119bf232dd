using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Ads;
using Billing;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI and services beside Game on the same object: tuning values, button and field routing,
/// touches, popups, the player's name, fades, server time, scores, ads, billing and links.
/// </summary>
[Serializable]
public class Menus : MonoBehaviour
{
	// SCENE REFERENCES
	/// <summary>
	/// The panels that the back key closes, the last open one first.
	/// </summary>
	public GameObject[] Element;
	public GameObject[] Notifications;
	public GameObject PopupPanel;
	public Text PopupText;
	public Button PopupClose;
	public GameObject LoginPanel;
	public InputField LoginInput;
	public Button LoginSubmit;
	public CanvasGroup FadeCanvas;
	public Canvas RootCanvas;

	[NonSerialized]
	public static GameObject PopupMenu;
	[NonSerialized]
	public static Canvas MainCanvas;
	[NonSerialized]
	public static List<CustomTouch> Touches;
	[NonSerialized]
	public static string PlayerName;
	[NonSerialized]
	public static bool SyncServerTime;
	[NonSerialized]
	public static bool ServerTimeSynced;
	[NonSerialized]
	public static bool UnibillIsReady;

	static Dictionary<string, float> Tunes;
	static Dictionary<string, string> TuneTexts;
	static DateTime ServerTimeAtSync;
	static float RealtimeAtSync;

	Game TheGame;
	string PressedName = string.Empty;
	string PressedRest = string.Empty;
	readonly Queue<KeyValuePair<string, float>> Popups = new Queue<KeyValuePair<string, float>>();

	const string Site = "http://evbebex.example/";
	const string ServerTimeURL = "http://gameserver.example/System/ServerTime.php";

	/// <summary>
	/// Registers the tuning before Game.Start reads any, and takes the statics from the scene.
	/// </summary>
	public virtual void Awake()
	{
		Tunes = new Dictionary<string, float>();
		TuneTexts = new Dictionary<string, string>();
		Touches = new List<CustomTouch>();
		ServerTimeSynced = false;
		PopupMenu = PopupPanel;
		MainCanvas = RootCanvas;
		PlayerName = Saver.Get("PlayerName");
		TheGame = (Game)GetComponent(typeof(Game));
		TheGame.InitializeTune();
	}

	/// <summary>
	/// Hooks every button and input field in the scene, readies billing and syncs the clock.
	/// </summary>
	public virtual void Start()
	{
		PopupClose.onClick.AddListener(ClosePopup);
		LoginSubmit.onClick.AddListener(SubmitLogin);
		foreach (Button button in Resources.FindObjectsOfTypeAll(typeof(Button)))
		{
			if (button == PopupClose || button == LoginSubmit)
				continue;
			string name = button.gameObject.name;
			button.onClick.AddListener(() => ButtonPressed(name));
		}
		foreach (InputField field in Resources.FindObjectsOfTypeAll(typeof(InputField)))
		{
			string name = field.gameObject.name;
			field.onValueChanged.AddListener(text => TheGame.InputFieldChanged(name));
		}
		List<string> productIds = new List<string>();
		foreach (App.Product product in App.IAPProducts)
			productIds.Add(product.Id);
		UnibillIsReady = BillingService.Initialise(productIds);
		if (SyncServerTime)
			StartCoroutine(SyncTime(true));
	}

	public virtual void Update()
	{
		if (PopupMenu.activeSelf || Popups.Count == 0 || Popups.Peek().Value > Time.time)
			return;
		string text = Popups.Dequeue().Key;
		PopupText.text = text;
		PopupMenu.SetActive(true);
		print("Popup: " + text);
	}

	// TUNING
	public static void TuneAdd(string Name, float Value)
	{
		Tunes[Name] = Value;
	}

	public static void TuneAdd(string Name, string Value)
	{
		TuneTexts[Name] = Value;
	}

	public static float Tune(string Name)
	{
		return Tunes[Name];
	}

	public static string TuneText(string Name)
	{
		return TuneTexts[Name];
	}

	// BUTTONS
	void ButtonPressed(string Name)
	{
		PressedName = Name;
		PressedRest = Name;
		TheGame.ButtonWasPressed(Name);
	}

	/// <summary>
	/// Whether the button being handled starts with Prefix; Trim then gives the rest of its name.
	/// </summary>
	public virtual bool Begins(string Prefix)
	{
		if (!PressedName.StartsWith(Prefix, StringComparison.Ordinal))
			return false;
		PressedRest = PressedName.Substring(Prefix.Length);
		return true;
	}

	public virtual string Trim()
	{
		return PressedRest;
	}

	public static void AddButtonListener(Button TheButton, Action<int> Receiver, int Index)
	{
		TheButton.onClick.AddListener(() => Receiver(Index));
	}

	// TOUCHES
	/// <summary>
	/// Reads this frame's touches and mouse clicks into Touches; the back key closes the top panel.
	/// </summary>
	public virtual void CheckButtons()
	{
		Touches.Clear();
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Touches.Add(new CustomTouch(touch.position, touch.phase));
		}
		if (Input.GetMouseButtonDown(0))
			Touches.Add(new CustomTouch(Input.mousePosition, TouchPhase.Began));
		if (Input.GetKeyDown(KeyCode.Escape))
			BackPanel();
	}

	public virtual bool Began(CustomTouch Touch)
	{
		return Touch.phase == TouchPhase.Began;
	}

	/// <summary>
	/// Closes the popup when one shows, else the open panel listed last in Element.
	/// </summary>
	public virtual void BackPanel()
	{
		if (PopupMenu.activeSelf)
		{
			ClosePopup();
			return;
		}
		for (int i = Element.Length - 1; i >= 0; i--)
		{
			if (Element[i].activeInHierarchy)
			{
				Element[i].SetActive(false);
				return;
			}
		}
	}

	// POPUPS
	public virtual void Popup(string Text)
	{
		Popup(Text, 0f);
	}

	/// <summary>
	/// Queues a message that shows Delay seconds from now, once the ones before it are closed.
	/// </summary>
	public virtual void Popup(string Text, float Delay)
	{
		Popups.Enqueue(new KeyValuePair<string, float>(Text, Time.time + Delay));
	}

	void ClosePopup()
	{
		PopupMenu.SetActive(false);
	}

	// NAME
	public virtual void Login()
	{
		LoginInput.text = PlayerName;
		LoginPanel.SetActive(true);
	}

	void SubmitLogin()
	{
		string name = LoginInput.text.Trim();
		if (name == string.Empty)
			return;
		PlayerName = name;
		Saver.Set("PlayerName", name);
		Saver.Save();
		LoginPanel.SetActive(false);
		TheGame.LoginSubmitted();
	}

	// FADES
	/// <summary>
	/// Moves the full-screen cover's alpha to Target over half a second at most.
	/// </summary>
	public virtual IEnumerator Fade(float Target)
	{
		FadeCanvas.gameObject.SetActive(true);
		while (FadeCanvas.alpha != Target)
		{
			FadeCanvas.alpha = Step(FadeCanvas.alpha, Target, Time.deltaTime * 2f);
			yield return null;
		}
		FadeCanvas.gameObject.SetActive(Target > 0f);
	}

	/// <summary>
	/// Moves the source's volume to Target by Speed per second.
	/// </summary>
	public virtual IEnumerator FadeAudio(AudioSource Source, float Target, float Speed)
	{
		while (Source.volume != Target)
		{
			Source.volume = Step(Source.volume, Target, Time.deltaTime * Speed);
			yield return null;
		}
	}

	static float Step(float From, float To, float MaxStep)
	{
		if (Mathf.Abs(To - From) <= MaxStep)
			return To;
		return From + (To > From ? MaxStep : -MaxStep);
	}

	// SERVER TIME
	/// <summary>
	/// Asks the game's server for its clock; with KeepTrying it asks again each minute until it
	/// answers.
	/// </summary>
	public virtual IEnumerator SyncTime(bool KeepTrying)
	{
		while (true)
		{
			WWW www = new WWW(ServerTimeURL);
			yield return www;
			long seconds;
			if (string.IsNullOrEmpty(www.error) && long.TryParse(www.text, out seconds))
			{
				ServerTimeAtSync = DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
				RealtimeAtSync = Time.realtimeSinceStartup;
				ServerTimeSynced = true;
				yield break;
			}
			if (!KeepTrying)
				yield break;
			yield return new WaitForSeconds(60f);
		}
	}

	/// <summary>
	/// Now, on the server's clock: its time when synced plus the time run since, so that the
	/// device's clock does not count. The device's clock until it is synced.
	/// </summary>
	public virtual DateTime ServerTime()
	{
		if (!ServerTimeSynced)
			return DateTime.Now;
		return ServerTimeAtSync.AddSeconds(Time.realtimeSinceStartup - RealtimeAtSync);
	}

	// STRINGS FOR THE SERVER
	public static string Hash(string Text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Text));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}

	public static string NEscapeURL(string Text)
	{
		return Uri.EscapeDataString(Text ?? string.Empty);
	}

	public static string NUnEscapeURL(string Text)
	{
		return Uri.UnescapeDataString(Text ?? string.Empty);
	}

	// SCORES
	public static void Score(string Id)
	{
		Score(Id, 1);
	}

	/// <summary>
	/// Adds to the saved counter under Id and reports the total to its leaderboard.
	/// </summary>
	public static void Score(string Id, int Amount)
	{
		Saver.SetInt(Id, Saver.GetInt(Id) + Amount);
		Saver.Save();
		Social.ReportScore(Saver.GetInt(Id), Id, success => { });
	}

	public static void HighScore(string Id, int Value)
	{
		Social.ReportScore(Value, Id, success => { });
	}

	public virtual void Achievement(string Id, float Percent)
	{
		Social.ReportProgress(Id, Percent, success => { });
	}

	public virtual void ShowLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}

	// ADS
	public virtual void FirstAd()
	{
		AdService.ShowInterstitial();
	}

	public virtual bool CachedVideo()
	{
		return AdService.VideoReady();
	}

	public virtual void RunVideo()
	{
		AdService.ShowRewardedVideo(completed => TheGame.FinishedRewardedVideo(completed));
	}

	// BILLING
	public virtual string PurchasableItemCost(string ProductId)
	{
		return BillingService.PriceText(ProductId);
	}

	public virtual void Purchase(string ProductId)
	{
		BillingService.Purchase(ProductId, id => TheGame.CompletePurchase(id), (id, reason) => Popup("Purchase failed: " + reason));
	}

	// LINKS
	public virtual void Rate()
	{
		Application.OpenURL(Site + App.EvbebexURL + "/rate/");
		TheGame.RatedApp();
	}

	public virtual void ShareFacebook(string URL)
	{
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + NEscapeURL(URL));
	}

	public virtual void ShareTwitter(string Text)
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + NEscapeURL(Text));
	}

	public static void SendEmail(string Subject, string Body)
	{
		Application.OpenURL("mailto:?subject=" + NEscapeURL(Subject) + "&body=" + NEscapeURL(Body));
	}

	public static void SendText(string Body)
	{
		Application.OpenURL("sms:?body=" + NEscapeURL(Body));
	}

	/// <summary>
	/// The store links that an invitation carries, one line each.
	/// </summary>
	public static string GenerateAllLinks()
	{
		return "iPhone and iPad: " + Site + App.EvbebexURL + "/ios/\nAndroid: " + Site + App.EvbebexURL + "/android/\n";
	}

	public virtual void MoreLink(string Which)
	{
		Application.OpenURL(Site + Which.ToLowerInvariant() + "/");
	}
}
