/*
 * Plays a three-phase sprite effect with sound. Play shows an intro animation, then after a 0.08 s
 * iTween timer switches to a looping middle animation. Stop runs an outro, and a second timer
 * hides the object. Each phase destroys the previous UISpriteAnimation and adds a new one with a
 * different frame prefix.
 */
using UnityEngine;
using System.Collections;

public class SnowAnimation : MonoBehaviour {

	private UISpriteAnimation _ani;
	private UISprite _sprite;

	/// <summary>
	/// True from Play until Stop; repeated Play or Stop calls return early instead of restarting a
	/// phase.
	/// </summary>
	private bool _isPlay;

	private SoundPlay _sound;
		// Use this for initialization
	void Awake () {
		_sound=	 gameObject.GetComponent<SoundPlay>();
	}

	void Start () {
		_sprite = gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Play(){
		// Fetched here as well, because Play can run on the inactive object before its Start.
		if(_sprite == null){
			_sprite = gameObject.GetComponent<UISprite>();
		}
		if(_isPlay){
			return;
		}
		if(_ani != null){
			Destroy(_ani);
		}
		_isPlay = true;
		//显示
		iTween.Stop(gameObject);

		gameObject.SetActive(true);
		_sprite.spriteName = "snowin1";
		//开始播放
		_ani = gameObject.AddComponent<UISpriteAnimation>();
		_ani.namePrefix = "snowin";
		_ani.framesPerSecond = 20;
		_ani.loop = false;
		_sound.PlaySound();
		StartCoroutine(AfterCall());
	}
	private IEnumerator AfterCall(){
		yield return new WaitForSeconds(0.001f);
		//执行中间过程
		iTween.ScaleTo(gameObject,iTween.Hash("x",1,"time",0.08f,"oncomplete","PlayMiddle"));

	}
	public void PlayMiddle(){
		if(_ani){//middle
			Destroy(_ani);
		}
		_ani = gameObject.AddComponent<UISpriteAnimation>();
		_ani.namePrefix = "ansnow";
		_ani.loop = true;
		_ani.framesPerSecond = 20;
	}
	public void Stop(){
		if(!_isPlay){
			return;
		}
		_isPlay = false;
		_sprite.spriteName = "snowout1";
		if(_ani){
			Destroy(_ani);
		}
		_ani = gameObject.AddComponent<UISpriteAnimation>();
		_ani.namePrefix = "snowout";

		_ani.framesPerSecond = 20;
		//执行中间过程
		iTween.ScaleTo(gameObject,iTween.Hash("x",1,"time",0.08f,"oncomplete","PlayEnd"));
		//停止声音
		_sound.StopSound();
	}

	public void PlayEnd(){
		if(_ani){
			Destroy(_ani);
		}
		_isPlay = false;
		gameObject.SetActive(false);
	}
}
