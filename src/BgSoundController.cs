/*
 * Keeps one instance alive across scene loads; any later copy destroys its own GameObject in
 * Awake, so the first one survives.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgSoundController : MonoBehaviour {


	private static BgSoundController instance = null;

	public static BgSoundController Instance
	{
		get{return instance;}
	}

	private void Awake()
	{
		if (instance != null && instance != this) 
		{
			Destroy (this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (this.gameObject);
	}
}
