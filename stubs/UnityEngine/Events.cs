// Stand-in for the Unity engine: the events namespace (UnityEngine.Events), which scripts import.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
