using UnityEngine;

public class GizmoMesh : MonoBehaviour
{
	public Mesh mesh;
	private bool colliderEnabled;
	public Color gizmoColor = Color.yellow;
	
	//This method has to be called OnDrawGizmos, OnDrawGizmos is called back by the editor here for things like RenderSettings, Lights, and Cameras
	void OnDrawGizmos()
	{
		if(GetComponent<Collider>() != null)
			colliderEnabled = GetComponent<Collider>().enabled;
		
		// With no Collider the flag keeps its last value, starting false, so such objects draw
		// nothing.
		if(colliderEnabled)
		{
			mesh = GetComponent<MeshCollider>().sharedMesh;	
			Gizmos.color = gizmoColor;
			// Scale is multiplied by 20, e.g. a localScale of 0.05 draws the mesh at 1.0.
			Gizmos.DrawWireMesh(mesh, transform.position, transform.rotation, transform.localScale*20);
		}		
	}
}
