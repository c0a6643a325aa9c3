// Stand-in for the in-app billing service, written from what the scripts call. Billing is not
// rebuilt: a purchase answers unpaid, handing GameManager.BuyCoin 0 coins. Only a test's own call
// to AnswerPaidOnce makes the next purchase answer paid, with the coins that test names.
using UnityEngine;

public class GoogleIAB {
	static GoogleIAB instance;
	int paidCoins;

	public static GoogleIAB Instance() { return instance ?? (instance = new GoogleIAB()); }

	public void AnswerPaidOnce(int coins) { paidCoins = coins; }

	public void Purchase(string sku) {
		int coins = paidCoins;
		paidCoins = 0;
		Debug.Log("billing: " + sku + (coins > 0 ? " paid, " + coins + " coins" : " unpaid"));
		GameObject.FindGameObjectWithTag("GameManager").SendMessage("BuyCoin", coins);
	}
}
