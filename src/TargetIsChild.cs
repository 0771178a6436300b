/*
 * Holds a Transform reference, set in the Inspector, for other components to read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;


public class TargetIsChild : MonoBehaviour {

    public Transform child;
   
}
