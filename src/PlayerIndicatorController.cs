/*
 * Keeps up to three on-screen indicators, each following another networked player's character. Add
 * fills the lowest slot that is either empty or inactive. An empty slot gets a new instance of the
 * prefab, and an inactive one is reactivated. In both cases the slot is bound to the player, that
 * player's character transform, the local player and a race sprite. If all three slots are active,
 * the new player gets no indicator. Remove waits 2.5 seconds before deactivating the player's
 * slots, and Reset deactivates every slot; no slot is ever destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;

public class PlayerIndicatorController : MonoBehaviour
{
	public Transform myTransform;
	public GameObject mainContainer;
	public GameObject indicatorPrefab;
	private bool inited = false;
	/// <summary>
	/// Fixed pool of three slots, filled lazily by _Add and afterwards only toggled active or
	/// inactive.
	/// </summary>
	PlayerIndicator[] indicators = new PlayerIndicator[3];
	/// <summary>
	/// One cached yield instruction shared by every Remove coroutine, so removal always lags by 2.5
	/// seconds.
	/// </summary>
	WaitForSeconds wait = new WaitForSeconds (2.5f);
	
	public void Show(){
		mainContainer.SetActive (true);
	}
	
	public void Hide(){
		mainContainer.SetActive (false);
	}

	public void Reset(){
		for (int i=0; i < indicators.Length; i++) {
			if(indicators[i] != null){
				indicators[i].MakeActive(false);
			}
		}
	}
	
	public void Add(PhotonPlayer player){	
		_Add (player);
	}

	void _Add(PhotonPlayer player){
		// A player whose TagObject is not yet set has no character to follow and is skipped
		// silently; later lines cast it to PlayerController.
		if (player.TagObject == null) {
			return;
		}

		try {
		int i = 0;
		for (i=0; i < indicators.Length; i++) {
			if(indicators[i] == null){
				GameObject go = GameObject.Instantiate(indicatorPrefab) as GameObject;
				go.transform.SetParent(this.myTransform, false);
				indicators[i] = go.GetComponent<PlayerIndicator>();
				indicators[i].photonPlayer = player;
					indicators[i].target = ((PlayerController)player.TagObject).transform;
				indicators[i].player = GameController.instance.player;
					// A missing "race" property falls back to race 0; a present value is unboxed
					// directly as an int.
					int race = player.customProperties["race"] == null?0:(int)player.customProperties["race"];
					indicators[i].image.sprite = GameController.instance.hud.characterCreate.RaceAssetAtIndex(race).sprite;
				break;
			}
			// Reached only when the slot already exists, so an inactive indicator is reused rather
			// than a new one instantiated.
			if(indicators[i] != null && !indicators[i].IsActive){
				indicators[i].MakeActive(true);
				indicators[i].photonPlayer = player;
					indicators[i].target = ((PlayerController)player.TagObject).transform;
				indicators[i].player = GameController.instance.player;
					int race = player.customProperties["race"] == null?0:(int)player.customProperties["race"];
					indicators[i].image.sprite = GameController.instance.hud.characterCreate.RaceAssetAtIndex(race).sprite;
				break;
			}
		}
		}catch(Exception e){
				// Any failure above surfaces as a plain Exception that carries only the inner
				// message text.
				throw new Exception("fail to add player indicator " + e.Message);
		}
	}

	public void Remove(PhotonPlayer player){
		StartCoroutine (_Remove (player));
	}

	IEnumerator _Remove(PhotonPlayer player){
		yield return wait;
		int i = 0;

		while (i < indicators.Length) {
		// Checks every slot rather than stopping at the first match, so all indicators bound to
		// this player are hidden.
		if(indicators[i] != null && indicators[i].photonPlayer == player){
			indicators[i].MakeActive(false);
		}
			i++;
		}
	}
}
