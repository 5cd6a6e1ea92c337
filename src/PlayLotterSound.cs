using UnityEngine;

// One sound object of the slot machine: the lever start, a reel's spin and its egg drop.
public class PlayLotterSound : MonoBehaviour
{
	public AudioSource as_Start;
	public AudioSource as_Run;
	public AudioSource as_Egg;

	public static GameObject CreateSound()
	{
		return Object.Instantiate(PrefabLoader.getPrefab("Pack/QG/PlayLotterSound", LoadType.GAMEOBJECT)) as GameObject;
	}

	public void PlayStartSound()
	{
		as_Start.Play();
	}

	public void PlayRunSound()
	{
		as_Run.Play();
	}

	public void PlayEggSound()
	{
		as_Run.Stop();
		as_Egg.Play();
	}

	public void Delete()
	{
		Destroy(gameObject);
	}
}
