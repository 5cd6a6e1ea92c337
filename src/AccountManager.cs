public class AccountManager
{
	// the store platform of this build: 1 is Google Play (7 to 24 are the Chinese platforms' pay views)
	private const int GOOGLE_PLAY = 1;

	private static AccountManager instance;

	public static AccountManager getInstance()
	{
		if (instance == null)
			instance = new AccountManager();
		return instance;
	}

	public int PlatformId
	{
		get { return GOOGLE_PLAY; }
	}
}
