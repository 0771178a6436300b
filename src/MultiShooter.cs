using UnityEngine;

/// <summary>
/// A shooter of several particle emitters, on this object and its children. They emit only
/// while switchOn is set.
/// </summary>
public class MultiShooter : MonoBehaviour
{
	public bool switchOn = false;

	EllipsoidParticleEmitter[] emitters;

	void Awake()
	{
		emitters = GetComponentsInChildren<EllipsoidParticleEmitter>(true);
	}

	void Update()
	{
		foreach (EllipsoidParticleEmitter emitter in emitters)
		{
			emitter.emit = switchOn;
		}
	}
}
