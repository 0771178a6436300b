/*
 * On each frame, casts a ray from the camera through the last left-click position, prints the name
 * of any collider it hits, and draws the ray up to the hit point.
 */
using UnityEngine;

public class Raycast : MonoBehaviour {
	public Camera cam;
	private Ray ray;
	private RaycastHit hit;
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
		}
		
		if (Physics.Raycast(ray, out hit)){
			if(hit.collider){
				print("hit.collider.name: " + hit.collider.name);
			}
		}
		Debug.DrawLine (ray.origin, hit.point, Color.red);
		
	}
	
	
}
