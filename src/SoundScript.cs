using UnityEngine;

public class SoundScript : MonoBehaviour {

	public AudioSource music;
	public AudioSource click;
	public AudioSource coin;
	public AudioSource PA;
	public AudioSource skid;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	// Drift_Car_Sound 0 means sound on, as SplashScreen reads it.
	bool SoundOn ()
	{
		return PlayerPrefs.GetInt ("Drift_Car_Sound") == 0;
	}

	public void playBGSound ()
	{
		music.Play ();
	}

	public void stopBGSound ()
	{
		music.Stop ();
	}

	public void stopPASound ()
	{
		PA.Stop ();
	}

	public void SkidStop ()
	{
		skid.Stop ();
	}

	public void playClickSound ()
	{
		if (SoundOn ()) {
			click.Play ();
		}
	}

	public void CoinSelectPlay ()
	{
		if (SoundOn ()) {
			coin.Play ();
		}
	}
}
