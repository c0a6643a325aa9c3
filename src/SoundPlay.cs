using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class SoundPlay : MonoBehaviour {

	private AudioSource aud;
	
	private GameManager _gameManager;
	// Use this for initialization
	void Awake () {
		aud = gameObject.GetComponent<AudioSource>();
		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	//If you want Unitys UI Button/Toggle to emmit sound with event you 
	//can call the PlaySound method like any other method
	public void OnClick(){
		// Only plays when this object also has an NGUI button.
		if(gameObject.GetComponent<UIButton>()!=null){
			PlaySound();
		}
	}
	//play sound
	public void PlaySound(){
		if(_gameManager == null){
			_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		}
		// Sound effects are skipped while effects are turned off, but StopSound always stops.
		if(_gameManager._effectOn){
			aud.Play();
		}
	}
	//stop sound
	public void StopSound(){
		aud.Stop();
	}
}
