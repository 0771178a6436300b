/*
 * Keeps an object's local position on one axis inside a range and reports as a percentage where it
 * sits in that range. Start records the starting position and builds the range from setAxisMin
 * below it and setAxisMax above it. Each frame, Update reads the position, clamps it, writes it
 * back, and can pin one other axis to a stored value. With enterStartEndValue set, the x and z
 * cases clamp to minimum and maximum instead.
 */
using UnityEngine;

public class TranslateStartEnd : MonoBehaviour {

    [Header("Original")]
    public bool freezeAnotherAxis;

    public string freezeWhichAxis;
    /// <summary>
    /// Starting value of the axis named by freezeWhichAxis; it stays 0 if that name is not "x", "y"
    /// or "z".
    /// </summary>
    private float freezeValue;

    public string translateXYZ;
    private float posAxis;
    private float posAxisMin;
    private float posAxisMax;
    private float posAvr;
    /// <summary>
    /// Position within the start-based range, where 0 is posAxisMin and 100 is posAxisMax.
    /// </summary>
    public float percent;


    [Header("Start & End Value")]
    public bool enterStartEndValue;

    public float minimum;
    public float maximum;

    /// <summary>
    /// Distances below and above the starting position that form the default range.
    /// </summary>
    public float setAxisMin = 1.0f;
    public float setAxisMax = 1.0f;

    // Use this for initialization
    void Start () {

        if (freezeAnotherAxis)
        {
            switch (freezeWhichAxis)
            {
                case "x":
                    freezeValue = gameObject.transform.localPosition.x;
                    break;
                case "y":
                    freezeValue = gameObject.transform.localPosition.y;
                    break;
                case "z":
                    freezeValue = gameObject.transform.localPosition.z;
                    break;
            }
        }

        // If translateXYZ matches no case, posAxis stays 0, so the range is centred on 0 and
        // Update clamps nothing.
        switch (translateXYZ)
        {
            case "x":
                posAxis = gameObject.transform.localPosition.x;
                break;
            case "y":
                posAxis = gameObject.transform.localPosition.y;
                break;
            case "z":
                posAxis = gameObject.transform.localPosition.z;
                break;
        }

        posAxisMin = posAxis - setAxisMin;
        posAxisMax = posAxis + setAxisMax;
        // One percent of the range. For example, a start of x = 2 with both offsets at 1 gives a
        // range of 1 to 3 and a posAvr of 0.02, so x = 2.5 reports 75. If both offsets are 0,
        // posAvr is 0 and percent is not a finite number.
        posAvr = (posAxisMax - posAxisMin) / 100.0f;

    }
	
	// Update is called once per frame
	void Update () {

        switch (translateXYZ)
        {
            case "x":
                posAxis = gameObject.transform.localPosition.x;
                if (freezeAnotherAxis)
                {
                    if (enterStartEndValue)
                    {
                        posAxis = Mathf.Clamp(posAxis, minimum, maximum);
                        // When translating along x, freezeValue is written into z, so it equals
                        // the starting z only if freezeWhichAxis is "z".
                        gameObject.transform.localPosition = new Vector3(posAxis, gameObject.transform.localPosition.y, freezeValue);
                    }
                    else if (!enterStartEndValue)
                    {
                        posAxis = Mathf.Clamp(posAxis, posAxisMin, posAxisMax);
                        gameObject.transform.localPosition = new Vector3(posAxis, gameObject.transform.localPosition.y, freezeValue);
                    }
                }
                else
                {
                    if (enterStartEndValue)
                    {
                        posAxis = Mathf.Clamp(posAxis, minimum, maximum);
                        gameObject.transform.localPosition = new Vector3(posAxis, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
                    }
                    else if (!enterStartEndValue)
                    {
                        posAxis = Mathf.Clamp(posAxis, posAxisMin, posAxisMax);
                        gameObject.transform.localPosition = new Vector3(posAxis, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
                    }
                }
                break;

            // The y axis always clamps to the start-based range and ignores both freezeAnotherAxis
            // and enterStartEndValue.
            case "y":
                posAxis = gameObject.transform.localPosition.y;
                posAxis = Mathf.Clamp(posAxis, posAxisMin, posAxisMax);
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, posAxis, gameObject.transform.localPosition.z);
                break;

            case "z":
                posAxis = gameObject.transform.localPosition.z;
                if (freezeAnotherAxis)
                {
                    if (enterStartEndValue)
                    {
                        posAxis = Mathf.Clamp(posAxis, minimum, maximum);
                        // When translating along z, freezeValue is written into x instead.
                        gameObject.transform.localPosition = new Vector3(freezeValue, gameObject.transform.localPosition.y, posAxis);
                    }
                    else if (!enterStartEndValue)
                    {
                        posAxis = Mathf.Clamp(posAxis, posAxisMin, posAxisMax);
                        gameObject.transform.localPosition = new Vector3(freezeValue, gameObject.transform.localPosition.y, posAxis);
                    }
                }
                else
                {
                    if (enterStartEndValue)
                    {
                        posAxis = Mathf.Clamp(posAxis, minimum, maximum);
                        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, posAxis);
                    }
                    else if (!enterStartEndValue)
                    {
                        posAxis = Mathf.Clamp(posAxis, posAxisMin, posAxisMax);
                        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y, posAxis);
                    }
                }
                break;

        }

        // Always measured against posAxisMin and posAvr, even when minimum and maximum did the
        // clamping, so in that case it can fall outside 0 to 100.
        percent = (posAxis - posAxisMin) / posAvr;

    }
}
