/*
 * Plays game sounds through one shared AudioSource. Each Play method swaps the clip and calls
 * PlayerPlay, which plays only when effects are on in the GameManager, so a new request cuts off
 * the clip that was playing.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	public AudioClip audioBuyCoin;
	public AudioClip audioOverAddCoin;
	public AudioClip audioCountDown;
	public AudioClip audioContiune;
	public AudioClip audioBtnClick;

	private AudioSource _player;
	private GameManager _gameManager;
		// Use this for initialization
	void Start () {
		_player = gameObject.GetComponent<AudioSource>();
		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}



	public void PlayBtnClick(){
		_player.clip = audioBtnClick;
		PlayerPlay();
	}
	public void PlayContinue(){
		_player.clip = audioContiune;
		PlayerPlay();
	}
	public void PlayBuyCoin(){
		_player.clip = audioBuyCoin;
		PlayerPlay();
	}
	
	/// <summary>
	/// The only looping sound; it keeps playing until PlayerStop runs or another clip replaces it.
	/// </summary>
	public void PlayOverAddCoin(){
		_player.clip = audioOverAddCoin;
		PlayerPlay(true);
	}

	public void PlayCountDown(){
		_player.clip = audioCountDown;
		PlayerPlay();
	}




	public void PlayerPlay(bool loop=false){
		_player.loop = loop;
		if(_gameManager._effectOn){
			_player.Play();
		}
	}
	public void PlayerStop(){
		_player.Stop();
	}
}
