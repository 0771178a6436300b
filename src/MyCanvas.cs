using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the exit button image so the scene can wire it up.
/// </summary>
public class MyCanvas : MonoBehaviour
{
    /// <summary>
    /// Public so it can be assigned in the Unity Inspector.
    /// </summary>
    public Image exitBtn;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
