using UnityEngine;

/// <summary>
/// Fades in the hidden hexagon. Once switchONOFF is set, its renderers are shown and their
/// material alpha rises from 0 to 1 over fadeTime seconds.
/// </summary>
public class InvisHexFadeIn : MonoBehaviour
{
	public bool switchONOFF = false;
	public float fadeTime = 1.0f;

	Renderer[] renderers;
	float alpha = 0.0f;

	void Awake()
	{
		renderers = GetComponentsInChildren<Renderer>(true);
	}

	void Update()
	{
		if (switchONOFF && alpha < 1.0f)
		{
			alpha = fadeTime > 0.0f ? Mathf.Min(1.0f, alpha + Time.deltaTime / fadeTime) : 1.0f;
			foreach (Renderer r in renderers)
			{
				r.enabled = true;
				Color c = r.material.color;
				c.a = alpha;
				r.material.color = c;
			}
		}
	}
}
