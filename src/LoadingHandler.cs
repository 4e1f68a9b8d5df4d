/*
 * Fades the loading image out, cutting its alpha by alphaDecreaseAmount every 0.05 s; starting
 * from 1 with 0.1, that takes about half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingHandler : MonoBehaviour {

	public Image LoadingLayer;
	public float alphaDecreaseAmount;

	void Start () {
		StartCoroutine (LoadIt ());	
	}

	IEnumerator LoadIt () {
		while (LoadingLayer.color.a > 0) {
			Color temp = LoadingLayer.color;
			temp.a -= alphaDecreaseAmount;
			LoadingLayer.color = temp;
			yield return new WaitForSeconds (0.05f);
		}
	}
}
