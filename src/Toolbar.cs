/*
 * Keeps a UI element's width the same fraction of the screen width it had at start. It also
 * exposes the current screen size and positions for inspection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;


public class ToolBar : MonoBehaviour
{
    public Vector3 position;
    public Vector3 localPosition;
    public Vector2 curScreen;
    public Vector2 size;

    public float picWidth;
    public float picHeight;

    public float wRatio;


    // Use this for initialization
    void Start ()
    {
        rt = GetComponent<RectTransform>();
        size = rt.sizeDelta;
        picWidth = rt.sizeDelta.x;
        picHeight = rt.sizeDelta.y;


        // For example, a 300 px wide element on a 1200 px screen gives 0.25, and on a 1600 px
        // screen Update then sets the width to 400.
        wRatio = (rt.sizeDelta.x / Screen.width) ;



    }

    private RectTransform rt;

    // Update is called once per frame
    void Update ()
    {

        curScreen.x = Screen.width;
        curScreen.y = Screen.height;


        picWidth = Screen.width * wRatio;
        // Width follows the screen each frame, while the height part of sizeDelta is set to 0.
        rt.sizeDelta = new Vector2(picWidth,0);

        position = transform.position;
        localPosition = transform.localPosition;


    }
}
