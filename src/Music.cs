using UnityEngine;

// The background music of the launch scene, kept across scenes; St_Self is reached for its audio source.
public class Music : MonoBehaviour
{
	public static Music St_Self;

	void Awake()
	{
		St_Self = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		audio.volume = BanGameData.f_BGSound;
		audio.loop = true;
		audio.Play();
	}
}
