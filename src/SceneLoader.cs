using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour 
{
	private AsyncOperation async;
	public string display;

	private bool loadScene = false;
	// Update is called once per frame
	void Update ()
	{
		// Start loading the next scene when Space is released.
		if (Input.GetKeyUp (KeyCode.Space) && !loadScene) 
		{
			loadScene = true;
			StartCoroutine (LoadNewScene ());
		} 
		if(loadScene)
		{
		}
	}

	IEnumerator LoadNewScene()
	{
		// Start an asynchronous operation to load the scene.
		async = SceneManager.LoadSceneAsync("Level1");

		// While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
		while (!async.isDone) 
		{
			// Progress stops near 90% while activation is pending; isDone ends the loop once the
			// scene is in.
			display = (async.progress * 100).ToString()+"%";
			print (display);
			yield return null;
		}
	}
}
