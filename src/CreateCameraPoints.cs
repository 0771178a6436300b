/*
 * Free-fly camera for the editor. Mouse axes turn it and the Vertical and Horizontal axes move it,
 * while its world position, local position and rotation are copied into public fields each frame.
 * printOutPoints appends those values to a text buffer, and AppendString writes the whole buffer
 * to a file.
 */
using UnityEngine;
using System.IO;

public class CreateCameraPoints : MonoBehaviour
{
	public Transform startPoint;
	/// <summary>
	/// rSpeed is degrees per unit of mouse axis; mSpeed is units per second at full axis input.
	/// </summary>
	public float rSpeed = 3.0f;
	public float mSpeed = 20.0f;
	/// <summary>
	/// Running yaw and pitch totals in degrees; they are not wrapped or clamped.
	/// </summary>
	public float X;
	public float Y;
	public Vector3 curPosition;
	public Vector3 curLocalPosition;
	public Vector3 curRotation;

	int count = 0;
	string content = string.Empty;
	TextAsset asset;
	StreamWriter writer;
	StreamReader reader;
	/// <summary>
	/// A relative path, which File calls resolve against the process working directory.
	/// </summary>
	string FileName = "Assets\\Points.txt";

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		X += Input.GetAxis("Mouse X") * rSpeed;
		Y += Input.GetAxis("Mouse Y") * rSpeed;
		
		// The rotation is rebuilt from the totals each frame, yaw about up first and then pitch
		// about left. For example, a mouse X of 2 with rSpeed 3 adds 6 degrees of yaw.
		transform.localRotation = Quaternion.AngleAxis(X, Vector3.up);
		transform.localRotation *= Quaternion.AngleAxis(Y, Vector3.left);
		curRotation = transform.localRotation.eulerAngles;
		
		// Scaled by deltaTime so speed does not depend on frame rate: 20 × 1 × 0.02 moves 0.4
		// units in a 50 fps frame.
		transform.localPosition += transform.forward * mSpeed * Input.GetAxis("Vertical") * Time.deltaTime;
		transform.localPosition += transform.right * mSpeed * Input.GetAxis("Horizontal") * Time.deltaTime; 
		
		// Copies read by printOutPoints.
		curPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		curLocalPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
	}
	
	/// <summary>
	/// Each call adds four lines tagged with the running count. content is never cleared, so
	/// entries accumulate.
	/// </summary>
	void printOutPoints() {
		count ++;
		
		print("counter: " + count);
		content += "Number "+ count + " point (curPosition): posX = " + curPosition.x + " ,posY = " + curPosition.y + " ,posZ = " + curPosition.z + "\n";
		content += "Number "+ count + " point (curLocalPosition): posX = " + curLocalPosition.x + " ,posY = " + curLocalPosition.y + " ,posZ = " + curLocalPosition.z+ "\n";
		content += "Number "+ count + " point: rotX = " + curRotation.x + " ,rotY = " + curRotation.y + " ,rotZ = " + curRotation.z + "\n";
		content +="--------------------------- \n";
	}
	
	/// <summary>
	/// Deletes and recreates the file, then writes all of content. The file therefore holds every
	/// point gathered since start, not just the latest.
	/// </summary>
	void AppendString() {
		if(File.Exists(FileName)) {
			File.Delete(FileName);
		}
		writer = File.CreateText(FileName);
		writer.WriteLine(content);
		writer.Close();
	}
}
