// The player's sound settings: the background music volume.
public class BanGameData
{
	public static float f_BGSound = 1f;
}
