/*
 * Japanese string and tip tables, plus the data types for accounts, friends and gifts.
 * JPStringsController and TipsControllerJP are lazily created singletons whose constructors parse
 * InstanceOnceJP.St_Self's text_strings or text_Tips, one JSON object per line. Each keeps its own
 * copy of the records and also passes every record to StringsController or TipsController. The
 * Kakao classes are JSON-mapped records, and KakaoAccountManager keeps the current account and
 * gift-friend list, updating them from API text and server responses.
 */
using System.IO;
using fastJSON;
using System.Text;
using System.Collections.Generic;
using UnityEngine;



public class JPString {
  public int id;
 public string name;
  public string txt;
}
public class JPStringsController{

	public static JPStringsController stringsCtrl;


	public Dictionary<int, Strings> StringJP = new Dictionary<int, Strings> ();

	/// <summary>
	/// Because loading happens in the constructor, the first getInstance call needs St_Self with
	/// text_strings loaded.
	/// </summary>
	public JPStringsController ()
	{
		Debug.LogError(" loadStringResource");
		loadStringResource ();
	}

	public void load ()
	{

		this.loadStringResource ();
	}

	public static JPStringsController getInstance ()
	{
		if (stringsCtrl == null) {
			stringsCtrl = new JPStringsController ();
		}
		return stringsCtrl;
	}

	/// <summary>
	/// Lines that are blank or start with # are skipped, and each other line is parsed by fastJSON.
	/// txt must be present because Replace is called on it. The /( and /) markers become braces,
	/// e.g. "Lv./(0/)" turns into "Lv.{0}". A repeated id keeps the first record in StringJP, but
	/// the later record still reaches StringsController.SetString.
	/// </summary>
	public   void loadStringResource ()
	{

		Debug.LogError(" loadStringResource2222");
		GeneralDebugger.ConsoleDebug ("Load StringJP Information data here..");
		using (StreamReader reader = new StreamReader (new MemoryStream (InstanceOnceJP.St_Self.text_strings.bytes))) {
			string line;
			while ((line = reader.ReadLine ()) != null) {
				if (line.StartsWith ("#") || line.Trim ().Equals (string.Empty)) {
					continue;
				}
				Strings str = JSON.Instance.ToObject<Strings> (line);
				str.txt = str.txt.Replace ("/(", "{");
				str.txt = str.txt.Replace ("/)", "}");
				if (StringJP.ContainsKey (str.id)) {
					TALVENO.LogWarning ("StringJP contains key = " + str.id);
					StringsController.SetString (str.id, str);
				} else {
					StringJP.Add (str.id, str);
					StringsController.SetString (str.id, str);
				}
			}
			Debug.LogError(" saving  to String  "+StringsController.GetString(127));
		}
	}
	//获得String通过id
	public static string GetStringJP (int id)
    {
	
		Strings str = null;
		JPStringsController ctrl = getInstance ();

		// An unknown id gives string.Empty, the same result as a record whose text is empty.
		if (ctrl.StringJP.TryGetValue (id, out str)) {
			return str.txt;
		}
		return string.Empty;
	}
}













public class TipsControllerJP
{
    public TipsControllerJP()
    {
        loadFromFile(); 
    }
	/// <summary>
	/// These lists are static and shared by all callers: allTips gets every tip, and the other
	/// three get tips by type.
	/// </summary>
	public static List<Tips> allTips = new List<Tips> ();
	public static List<Tips> winTips = new List<Tips> ();
	public static List<Tips> loseTips = new List<Tips> ();
	public static List<Tips> beforeTips = new List<Tips> ();

	private static TipsControllerJP _tips=null;

	public static TipsControllerJP getInstance() {
		if (_tips == null) {
			_tips = new TipsControllerJP();
			} 
		return _tips;
	}
    
	public void loadFromFile ()
	{

		GeneralDebugger.ConsoleDebug ("Load Tips data here..");
		// Each call appends the whole file again with no duplicate check.
		using (StreamReader reader = new StreamReader (new MemoryStream (InstanceOnceJP.St_Self.text_Tips.bytes))) {
			string line;
			while ((line = reader.ReadLine ()) != null) {
				if (line.StartsWith ("#") || line.Trim ().Equals (string.Empty)) {
					continue;
				}

                Debug.LogError("  adding tips   " + line);
				Tips tip = JSON.Instance.ToObject<Tips> (line);

				TipsController.setTips (tip);

				setTips (tip);
			}
		}
	}


	//放入tips
	public static void setTips (Tips tips)
	{
		allTips.Add (tips);
		// Type 2 goes to beforeTips, 1 to loseTips and 0 to winTips; any other type is stored only
		// in allTips.
		switch (tips.type) {
		case 2:
			{
				beforeTips.Add (tips);
				break;
			}

		case 1:
			{
				loseTips.Add (tips);
				break;
			}


		case 0:
			{	
				winTips.Add (tips);
				break;
			}

		default:
			{
				break;
			}
		}
	}
	//获得tips

	public Tips getTips (int type)
	{
		Tips tip = null;
		// Type 3 draws from allTips and types 0 to 2 from their own lists; any other type returns
		// null. For an empty list, rand.Next(0) gives 0 and the indexer throws
		// ArgumentOutOfRangeException. The generator is reseeded from the clock on each call, so
		// calls within one tick pick the same index.
		System.Random rand = new System.Random ((int)System.DateTime.Now.Ticks);
		int len = 0;
		int index = 0;
		switch (type) {
   
		case 3:
			{
				len = allTips.Count;
				index = rand.Next (len);
				tip = allTips [index];
				break;
			}
		case 2:
			{
				len = beforeTips.Count;
				index = rand.Next (len);
				tip = beforeTips [index];
				break;
			}
		case 1:
			{
				len = loseTips.Count;
				index = rand.Next (len);
				tip = loseTips [index];
				break;
			}
		case 0:
			{	
				len = winTips.Count;
				index = rand.Next (len);
				tip = winTips [index];
				break;
			}
		}
		return tip;
	}
}













public class KakaoObj {
	public const int KAKAO_REQUEST_TYPE_FRIEND = 1;
	public const int KAKAO_REQUEST_TYPE_INVITE = 2;
	public const int KAKAO_REQUEST_TYPE_LOGOUT = 3;
	public const int KAKAO_REQUEST_TYPE_UNREGISTER = 4;



	public bool isOk = false;
	public int type = 0;
	public string errInfo;

}




public class KakaoAccount : KakaoObj
{
	public const string BASE_URL = "http://th-p.talk.kakao.co.kr/th/talkp/";
	public string user_id;
	public bool message_blocked;
	public bool verified;
	public string profile_image_url;
	public int status;
	public string hashed_talk_user_id;
	public string country_iso;
	public string nickname;
	public bool gift_blocked;

	public int InviteCount;//うちの人は何回送りました

	/// <summary>
	/// Strips the first BASE_URL.Length characters by length alone, without comparing them to
	/// BASE_URL, e.g. BASE_URL plus "a.png" gives "a.png". An empty URL, or one no longer than
	/// BASE_URL, gives string.Empty.
	/// </summary>
	public string getProfileImgUrl ()
	{
		if (string.IsNullOrEmpty (profile_image_url)) {
			return string.Empty;
		} else {
			int len = BASE_URL.Length;
			if (len >= 0 && len < profile_image_url.Length) {
				return profile_image_url.Substring (len);
			}else{
				return string.Empty;
			}
		}
	}

}



//みんな　の情報を
public class kakaoFriend
{
	public string user_id;
	public bool message_blocked;		//kakao message が可能な連絡先
	public bool verified;				//カカオが認証されたアプリケーション
	public string profile_image_url;
	public string friend_nickname;		//カカオにPlayerNameを設定
	public string hashed_talk_user_id;
	public bool supported_device;		//true =  Kakao Talkが設置されたデバイスを使用する人
	public string nickname;
	public bool hasSentToday = false;//うちきったのか
}

public class KakaoInviteFriend:KakaoObj
{
	public string receiverKakaoId;
}


public class KakaoFriendList : KakaoObj
{
	public int status;
	public kakaoFriend[] app_friends_info;
	public int friends_count;
	public kakaoFriend[] friends_info;
	public List<kakaoFriend> allFriend=new List<kakaoFriend>();
}


public class KakaoAccountManager
{
	public KakaoAccount accountInfo;

	private static KakaoAccountManager manager;

	public List<KakaoGiftFriend> giftFriend = new List<KakaoGiftFriend> ();

    /// <summary>
    /// The fields start as empty strings, so they read as string.Empty rather than null before
    /// account data arrives.
    /// </summary>
    private KakaoAccountManager()
	{
		accountInfo = new KakaoAccount ();
		accountInfo.profile_image_url = string.Empty;
		accountInfo.user_id = string.Empty;
	}

	public static KakaoAccountManager getInstance()
	{
		if (manager == null) {
			manager = new KakaoAccountManager ();
		}

		return manager;
	}

	/// <summary>
	/// Returns a new list of the non-null friends whose hasGetton is false. Changing the result
	/// does not change giftFriend.
	/// </summary>
	public List<KakaoGiftFriend> getGiftFriends ()
	{
		List<KakaoGiftFriend> result = new List<KakaoGiftFriend> ();

		if (null != giftFriend) {
			foreach (KakaoGiftFriend item in giftFriend) {
				if (null != item && !item.hasGetton) {
					result.Add (item);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// accountInfo is replaced only when JsonFx returns an object. Empty input, or a parse
	/// exception (which is logged), returns null and keeps the previous account.
	/// </summary>
	public KakaoAccount parseDataFromKakaoAPI (string result)
	{
		KakaoAccount kakaoAccount = null;

		if (!string.IsNullOrEmpty (result)) {
			try {
				kakaoAccount = JsonFx.Json.JsonReader.Deserialize<KakaoAccount> (result);
				if (null != kakaoAccount) {
					accountInfo = kakaoAccount;
				}
			} catch (System.Exception e) {
				GeneralDebugger.ConsoleDebug (e.ToString ());
			}
		}

		return kakaoAccount;
	}

	public void getKakaoFriendGift (Request request, CommonResponse response)
	{
		// A data array of exactly one element is added to ur_coin, e.g. {50} adds 50. Next, is_all
		// equal to 1 marks every friend as received; otherwise only the first friend whose ur_id
		// matches fr_id is marked, and getGiftFriends then leaves out marked friends.
		if (null != request && null != response) {
			//ここにサーバーの返事分析
			if (null != response.data && response.data.Length == 1) {
				onApplicationLaunched.playerController.ur_coin += response.data [0];
			}

			// 設定する友達の情報
			string requestparam = request.paramToJson ();
			GetKakaoGiftParam param = JsonFx.Json.JsonReader.Deserialize<GetKakaoGiftParam> (requestparam);
			if (null != param) {
				List<KakaoGiftFriend> friends = KakaoAccountManager.getInstance ().giftFriend;
				if (null != friends && friends.Count > 0) {
					if (1 == param.is_all) {
						foreach (KakaoGiftFriend item in friends) {
							if (null != item) {
								item.hasGetton = true;
							}
						}
					} else {
						foreach (KakaoGiftFriend item in friends) {
							if (null != item && item.ur_id == param.fr_id) {
								item.hasGetton = true;
								break;
							}
						}
					}
				}
			}
		}

	}

}
