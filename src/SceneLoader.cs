/*
 * Loads scenes by name, either at once or in a coroutine that polls the asynchronous load each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour 
{
	public bool canLoad = false;

	public void Load (string name) 
	{
		SceneManager.LoadScene(name);		
	}

	public void LoadAsync (string name, bool autoLoad)
	{
		StartCoroutine (asyncLoader (name, autoLoad));
	}

	IEnumerator asyncLoader (string name, bool autoLoad)
	{
        AsyncOperation async = SceneManager.LoadSceneAsync (name);
        // With autoLoad false, the loaded scene stays inactive, holding at 0.9 progress, which is
        // when canLoad is raised.
        async.allowSceneActivation = autoLoad;

        while (!async.isDone)
        {
            if (async.progress == 0.9f)
            {
                canLoad = true;
            }
            yield return null;
        }
	}
}
