/*
 * Plays sound effects on request through a shared static string. Any code may set PlayTune to a
 * clip name; each frame, Update matches it, plays that clip once on the attached AudioSource, and
 * resets the request to "mute", while "stop" halts the source. Start must run first so the
 * AudioSource is fetched.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSystem : MonoBehaviour {
	/// <summary>
	/// Holds one request at a time, so two sets before the next frame keep only the last. Values
	/// with no matching branch, including "mute", do nothing.
	/// </summary>
	public static string PlayTune;
	public AudioClip s1;
	public AudioClip s2;
	public AudioClip s3;
	public AudioClip s4;
	public AudioClip s5;
	public AudioClip select;
	public AudioClip GameWin;
	public AudioClip GameLoss;
	public AudioClip oneCoin;
	public AudioClip twoCoin;
	public AudioClip loseCoin;
	
	private AudioSource audio;
	
	void Start () {

		audio = GetComponent<AudioSource>();
		// Queues the coin sound so it plays on the first Update.
		PlayTune = "oneCoin";
	}
	
	void Update () {
		if (PlayTune == "s1")
		{
			Plays1();
			// Resetting to "mute" keeps the clip from replaying every frame and makes the later
			// checks in this frame fail, so at most one request is handled per frame.
			PlayTune = "mute";
		}
		if (PlayTune == "s2")
		{
			Plays2();
			PlayTune = "mute";
		}
		if (PlayTune == "s3")
		{
			Plays3();
			PlayTune = "mute";
		}
		if (PlayTune == "s4")
		{
			Plays4();
			PlayTune = "mute";
		}
		if (PlayTune == "s5")
		{
			Plays5();
			PlayTune = "mute";
		}
		if (PlayTune == "select")
		{
			Playselect();
			PlayTune = "mute";
		}
		if (PlayTune == "GameWin")
		{
			PlayGameWin();
			PlayTune = "mute";
		}
		if (PlayTune == "GameLoss")
		{
			PlayGameLoss();
			PlayTune = "mute";
		}
		if (PlayTune == "oneCoin")
		{
			PlayoneCoin();
			PlayTune = "mute";
		}
		if (PlayTune == "twoCoin")
		{
			PlaytwoCoin();
			PlayTune = "mute";
		}
		if (PlayTune == "loseCoin")
		{
			PlayloseCoin();
			PlayTune = "mute";
		}
		if (PlayTune == "stop")
		{
			audio.Stop();
			PlayTune = "mute";
		}
	}
	
	private void Plays1()
	{
		// PlayOneShot layers the clip over whatever the source is already playing rather than
		// replacing it.
		audio.PlayOneShot(s1);
	}
	private void Plays2()
	{
		audio.PlayOneShot(s2);
	}
	private void Plays3()
	{
		audio.PlayOneShot(s3);
	}
	private void Plays4()
	{
		audio.PlayOneShot(s4);
	}
	private void Plays5()
	{
		audio.PlayOneShot(s5);
	}
	private void Playselect()
	{
		audio.PlayOneShot(select);
	}
	private void PlayGameWin()
	{
		audio.PlayOneShot(GameWin);
	}
	private void PlayGameLoss()
	{
		audio.PlayOneShot(GameLoss);
	}
	private void PlayoneCoin()
	{
		audio.PlayOneShot(oneCoin);
	}
	private void PlaytwoCoin()
	{
		audio.PlayOneShot(twoCoin);
	}
	private void PlayloseCoin()
	{
		audio.PlayOneShot(loseCoin);
	}
}
