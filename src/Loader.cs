/*
 * Shows the saved CurrentLevel scene name, waits two seconds, then loads that scene asynchronously
 * through a SceneLoader on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loader : MonoBehaviour 
{
	public Text sceneToLoad;

	void Start () 
	{	
		sceneToLoad.text = PlayerPrefs.GetString("CurrentLevel");
		StartCoroutine (loader());
	}

	IEnumerator loader()
	{
		yield return new WaitForSeconds(2.0f);
		GetComponent<SceneLoader>().LoadAsync(sceneToLoad.text, true);
	}
}
