using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on a menu or level canvas. Loadlevel shows the loading screen, if one is set, and loads the
/// scene of that build index in the background; the next scene's own fade (ScreenFadeIn_Loading)
/// takes over once it is in.
/// </summary>
public class LoadingScreenManager2 : MonoBehaviour
{
	public GameObject loadingScreen;

	public void Loadlevel(int sceneIndex)
	{
		if (loadingScreen != null)
			loadingScreen.SetActive(true);
		StartCoroutine(LoadAsynchronously(sceneIndex));
	}

	IEnumerator LoadAsynchronously(int sceneIndex)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
		while (!operation.isDone)
		{
			yield return null;
		}
	}
}
