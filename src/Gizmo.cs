using UnityEngine;

public class Gizmo : MonoBehaviour
{
	public Vector3 pos;
	public Vector3 localPos;
	public Vector3 rot;
	public Vector3 localRot;
	
	/// <summary>
	/// Radius of the wire sphere in world units.
	/// </summary>
	public float gizmoSize = 0.75f;
	public Color gizmoColor = Color.yellow;
	
	//This method has to be called OnDrawGizmos, OnDrawGizmos is called back by the editor here for things like RenderSettings, Lights, and Cameras
	void OnDrawGizmos()
	{
		// Copied on every editor gizmo draw so the inspector fields mirror the current transform;
		// they are not updated in play builds.
		pos = transform.position;
		localPos = transform.localPosition;
		rot = transform.rotation.eulerAngles;
		localRot = transform.localRotation.eulerAngles;
		
		//Here choose color for your icons or text
		Gizmos.color = gizmoColor;
		
		//Here you draw the wireframe for your icon, this example shows a sphere around the object
		Gizmos.DrawWireSphere(transform.position, gizmoSize);
	}
}
