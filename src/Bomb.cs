/*
 * Spawns a short burst of three prefabBomb pieces as children of this object: one in Start, one at
 * 0.15 s and one at 0.25 s, each removed 0.25 s after it appears, before the parent itself goes at
 * 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {

	public GameObject prefabBomb;

	void Start()
	{
		//随机在周围画n个粒n颗粒子
		MakeOneBomb();

		StartCoroutine(DelayMake(0.15f));
		StartCoroutine(DelayMake(0.25f));

		Destroy(gameObject, 0.5f);
	}

	IEnumerator DelayMake(float t)
	{
		yield return new WaitForSeconds(t);

		MakeOneBomb();
	}

	void MakeOneBomb()
	{
		GameObject gBomb = Instantiate(prefabBomb, Vector3.zero, Quaternion.identity) as GameObject;
		gBomb.transform.parent = transform;
		gBomb.transform.localScale = Vector3.one;

		// Integer Range excludes the maximum, so offsets fall in -150..149 by -100..99 in local
		// units.
		float deferX = Random.Range(-150, 150);
		float deferY = Random.Range(-100, 100);
		gBomb.transform.localPosition = new Vector3(deferX, deferY, 0);

		Destroy(gBomb, 0.25f);
	}
}
