/*
 * Shows or breaks an obstacle's parts. ShowSprites activates all of them. HideSprites spawns a
 * bomb 200 units above each part that was visible, plays the sound once per bomb, then hides the
 * part.
 */
using UnityEngine;

public class Stone : MonoBehaviour {

	public GameObject[] sprites;
	public GameObject prefabBomb;
	private SoundPlay sound;
	public void ShowSprites(){
		foreach(GameObject go in sprites){
			go.SetActive(true);
		}
	}
	public void MakeBomb(GameObject g){
		GameObject go = Instantiate(prefabBomb,Vector3.zero,Quaternion.identity) as GameObject;
		go.transform.parent = g.transform.parent;
		go.transform.localPosition =  g.transform.localPosition + new Vector3(0,200,0) ;
		go.transform.localScale = Vector3.one;
		sound.PlaySound();
	}
	public void HideSprites(){
		foreach(GameObject g in sprites){
			if(g.activeSelf){
				MakeBomb(g);
			}
			g.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start () {
		sound = gameObject.GetComponent<SoundPlay>();
	}
	
}
