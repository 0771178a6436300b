/*
 * Hides all direct children when the scene starts; setExDynamicObjectEnable later switches on or
 * off every child whose name matches exactly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExDynamicObjManager : MonoBehaviour
{

    private void Start()
    {

        foreach (Transform schild in transform)
            //將場景物件隱藏
            schild.gameObject.SetActive(false);
    }

    public void setExDynamicObjectEnable( string name , bool enable)
    {
        foreach (Transform schild in transform)
        {
            if (schild.name.Equals(name))
                schild.gameObject.SetActive(enable);
        }
    }
}
