using UnityEngine;

public class ScoreTrigger : MonoBehaviour {

	private GameManager _gameManager;
			// Use this for initialization
	void Start () {
		
		_gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other){
		// Only objects named exactly "Stone" score; pooled stones take their prefab names.
		if(other.gameObject.name == "Stone"){
			_gameManager._game.AddScore();
		}
	}
}
