/*
 * Zooms the splash camera in by cutting its field of view by zoomSpeed every frame, not scaled by
 * time. It dims the light between dimTime and setTime seconds, then zeroes the light and loads
 * scene 1 once timer passes setTime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
	public Light dimLight;

	public int level = 1;
	public float setTime = 6f;
	public float dimTime = 5f;
	public float zoomSpeed = 0.2f;
	public float timer;

	Camera cam;
	void Start ()
	{
		cam = GetComponent<Camera> ();
		timer = 0;
	}
	
	void Update ()
	{
		timer += Time.deltaTime;
		cam.fieldOfView -= zoomSpeed;
	
		if (timer > dimTime && timer < setTime)
		{
			dimLight.intensity -= zoomSpeed;
		}
		else if (timer > setTime)
		{
			dimLight.intensity = 0;
			SceneManager.LoadScene(1);
		}
	}
}
