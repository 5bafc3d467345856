/*
 * Connects the game to Facebook and fills a five-row friends leaderboard. Awake initialises the
 * SDK and shows the logged-in or logged-out dialog. Once logged in, a Graph request for the
 * player's profile reaches GetMyFacebookData, which uploads the best score and then asks for the
 * friends list. GetFacebookData appends each friend to the same two string buffers.
 * LoadScoresFromServer sends those buffers, parses the reply and fills the name, score and picture
 * slots. Start picks the score label text by language.
 */
using Facebook.MiniJSON;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FBHolder : MonoBehaviour
{
	private FBHolder instance;

	public GameObject DialogLoggedIn;

	public GameObject DialogLoggedOut;

	public Text name_0;

	public Text score_0;

	public Image pic_0;

	public Text name_1;

	public Text score_1;

	public Image pic_1;

	public Text name_2;

	public Text score_2;

	public Image pic_2;

	public Text name_3;

	public Text score_3;

	public Image pic_3;

	public Text name_4;

	public Text score_4;

	public Image pic_4;

	/// <summary>
	/// Holds one "uid|score" record per entry, taken from the server reply split on ';'.
	/// </summary>
	public string[] splitedScoresFromServer;

	/// <summary>
	/// Holds comma-terminated Facebook ids such as "11,22,". The player and each friend are
	/// appended, and nothing here clears the buffer, so a repeated fetch adds to the old text.
	/// </summary>
	private string uidFromFB;

	/// <summary>
	/// Holds records shaped "id|first_name|picture_url;" for the player and friends, which
	/// LoadScoresFromServer splits back apart.
	/// </summary>
	private string dataFromFB;

	public string[] splitedDataFromServer;

	private string fbUserId;

	private string fbUserName;

	private string fbUserPic;

	private string linkUrl;

	private string linkCaption;

	private string linkDescription;

	private string linkName;

	private string imageUrl;

	private string lang;

	private string bestScoreString;

	private string bestLandedString;

	private void Awake()
	{
		if (!FB.IsInitialized)
		{
			// SetInit only logs. OnHideUnity pauses the game while the SDK covers it.
			FB.Init(new InitDelegate(this.SetInit), new HideUnityDelegate(this.OnHideUnity), null);
		}
		// When already logged in, this also starts the profile, score upload and friends chain.
		this.DealWithFBMenus(FB.IsLoggedIn);
		this.MakeSingelton();
	}

	private void AuthCallback(ILoginResult result)
	{
		if (FB.IsLoggedIn)
		{
			Debug.Log("User logged In");
		}
		else
		{
			Debug.Log("User cancelled login");
		}
		// A successful login goes through the same dialog switch, which starts the data chain.
		this.DealWithFBMenus(FB.IsLoggedIn);
	}

	private IEnumerator CreateUpdateScore(string uid)
	{
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		int bestScore = 0;
		// Takes the best score over levels 1 to 3, starting from 0. For example, 120, 340 and 90
		// upload 340.
		for (int level = 1; level <= 3; level++)
		{
			int levelScore = PlayerPrefsManager.GetBestScore(level);
			if (levelScore > bestScore)
			{
				bestScore = levelScore;
			}
		}
		form.AddField("score", bestScore);
		WWW request = new WWW("http://scores.example/vikings/db_insert_score.php", form);
		// Friends are requested only after the upload completes, so the score lookup that follows
		// comes after it.
		yield return request;
		FB.API("/me/friends?fields=id,first_name,picture.width(120).height(120)", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetFacebookData), null);
	}

	public void ContinueAfterInterstitial()
	{
		if (PlayerPrefsManager.GetSoundState() == 1)
		{
			UnityEngine.Object.FindObjectOfType<MusicManager>().PlayMusic();
		}
	}

	private void DealWithFBMenus(bool isLoggedIn)
	{
		if (isLoggedIn)
		{
			this.DialogLoggedIn.SetActive(true);
			this.DialogLoggedOut.SetActive(false);
			// The requested 120x120 picture size matches the Rect used in LoadPic.
			FB.API("/me?fields=first_name,id,picture.width(120).height(120)", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetMyFacebookData), null);
		}
		else
		{
			this.DialogLoggedIn.SetActive(false);
			this.DialogLoggedOut.SetActive(true);
		}
	}

	public void FBLogin()
	{
		List<string> permissions = new List<string>()
		{
			"public_profile",
			"email",
			"user_friends"
		};
		FB.LogInWithReadPermissions(permissions, new FacebookDelegate<ILoginResult>(this.AuthCallback));
	}

	private void FeedCallback(IShareResult result)
	{
		if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("Share error: " + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.PostId))
		{
			Debug.Log(result.PostId);
		}
		else
		{
			Debug.Log("Post successful");
		}
	}

	private void GetFacebookData(IGraphResult result)
	{
		if (result.Error != null)
		{
			Debug.Log(result.Error);
		}
		else
		{
			// The reply is {data:[{id, first_name, picture:{data:{url}}}]}. Each friend is
			// flattened into the shared buffers.
			Dictionary<string, object> response = (Dictionary<string, object>)Json.Deserialize(result.RawResult);
			List<object> friends = response["data"] as List<object>;
			foreach (object obj in friends)
			{
				Dictionary<string, object> friend = obj as Dictionary<string, object>;
				string id = friend["id"] as string;
				string firstName = friend["first_name"] as string;
				Dictionary<string, object> picture = friend["picture"] as Dictionary<string, object>;
				Dictionary<string, object> pictureData = picture["data"] as Dictionary<string, object>;
				string url = pictureData["url"] as string;
				this.dataFromFB = this.dataFromFB + id + "|" + firstName + "|" + url + ";";
				this.uidFromFB = this.uidFromFB + id + ",";
			}
			// The lookup uses every uid collected so far, including the player's when
			// GetMyFacebookData added it earlier.
			base.StartCoroutine(this.LoadScoresFromServer(this.uidFromFB, this.dataFromFB));
		}
	}

	private void GetMyFacebookData(IGraphResult result)
	{
		if (result.Error != null)
		{
			Debug.Log(result.Error);
		}
		else
		{
			Dictionary<string, object> me = (Dictionary<string, object>)Json.Deserialize(result.RawResult);
			string id = me["id"] as string;
			string firstName = me["first_name"] as string;
			Dictionary<string, object> picture = me["picture"] as Dictionary<string, object>;
			Dictionary<string, object> pictureData = picture["data"] as Dictionary<string, object>;
			string url = pictureData["url"] as string;
			this.dataFromFB = this.dataFromFB + id + "|" + firstName + "|" + url + ";";
			this.uidFromFB = this.uidFromFB + id + ",";
			base.StartCoroutine(this.CreateUpdateScore(id));
		}
	}

	private string GetDataValue(string data, string index)
	{
		// Returns the text after the first occurrence of index, up to the next '|'. For example,
		// data "a:1|b:2|" with index "b:" gives "2".
		string str = data.Substring(data.IndexOf(index) + index.Length);
		str = str.Remove(str.IndexOf("|"));
		return str;
	}

	private IEnumerator LoadPic(Image pic, string url)
	{
		WWW request = new WWW(url);
		yield return request;
		// The 120x120 rect assumes the requested picture size. default(Vector2) puts the pivot at
		// the bottom-left corner.
		pic.sprite = Sprite.Create(request.texture, new Rect(0f, 0f, 120f, 120f), default(Vector2));
	}

	private IEnumerator LoadScoresFromServer(string colledtedUids, string dataFromServer)
	{
		WWW itemsData = new WWW("http://scores.example/vikings/db_get_users.php?collectedUids=" + colledtedUids);
		yield return itemsData;
		string itemsDataString = itemsData.text;
		char[] splitters = new char[] { ';' };
		char[] splittersDash = new char[] { '|' };
		Text[] names = new Text[] { this.name_0, this.name_1, this.name_2, this.name_3, this.name_4 };
		Text[] scores = new Text[] { this.score_0, this.score_1, this.score_2, this.score_3, this.score_4 };
		Image[] pics = new Image[] { this.pic_0, this.pic_1, this.pic_2, this.pic_3, this.pic_4 };
		// RemoveEmptyEntries drops the empty piece after a trailing ';'.
		this.splitedScoresFromServer = itemsDataString.Split(splitters, StringSplitOptions.RemoveEmptyEntries);
		this.splitedDataFromServer = dataFromServer.Split(splitters, StringSplitOptions.RemoveEmptyEntries);
		for (int row = 0; row < this.splitedScoresFromServer.Length; row++)
		{
			string[] scoreEntry = this.splitedScoresFromServer[row].Split(splittersDash, StringSplitOptions.RemoveEmptyEntries);
			// Only the first five rows have UI slots. Later rows are split but not shown.
			if (row >= scores.Length)
			{
				continue;
			}
			scores[row].text = this.bestScoreString + ": " + scoreEntry[1];
			scores[row].gameObject.SetActive(true);
			foreach (string userData in this.splitedDataFromServer)
			{
				string[] userEntry = userData.Split(splittersDash, StringSplitOptions.RemoveEmptyEntries);
				for (int part = 0; part < userEntry.Length; part++)
				{
					// The name and picture go to the row whose server uid equals this record's
					// Facebook id.
					if (userEntry[0].Equals(scoreEntry[0]))
					{
						names[row].text = userEntry[1];
						names[row].gameObject.SetActive(true);
						if (userEntry[2] != null)
						{
							base.StartCoroutine(this.LoadPic(pics[row], userEntry[2]));
							pics[row].gameObject.SetActive(true);
						}
					}
				}
			}
		}
	}

	private void MakeSingelton()
	{
		// If instance is already set, this GameObject is destroyed. Otherwise it is kept across
		// scene loads.
		if (this.instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			this.instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// A timeScale of 0 freezes time-scaled gameplay while Facebook UI is in front.
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}

	private void SetInit()
	{
		if (FB.IsLoggedIn)
		{
			Debug.Log("FB is Logged in");
		}
		else
		{
			Debug.Log("FB is not logged in");
		}
	}

	private void Start()
	{
		this.lang = LanguageDetect.GetLanguage();
		// Any language other than "pl" gets the English labels.
		if (this.lang != "pl")
		{
			this.bestScoreString = "Best score";
			this.bestLandedString = "Most landings";
		}
		else
		{
			this.bestScoreString = "Najlepszy wynik";
			this.bestLandedString = "Najwięcej lądowań";
		}
	}
}
