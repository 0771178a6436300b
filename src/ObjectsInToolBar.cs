/*
 * Keeps a tool bar frame and its partner image, found in Data.frameA under this object's name plus
 * "A", showing the same sprite from Data.sprites, and starts both as "empty".
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectsInToolBar : MonoBehaviour {

    private Image image;
    private Image imageA;

    // Use this for initialization
    void Start() {
        image = transform.GetComponent<Image>();
        image.sprite = (Sprite)Data.sprites["empty"];
        imageA = (Image)Data.frameA[transform.name + "A"];
        imageA.sprite = (Sprite)Data.sprites["empty"];
    }

    // Update is called once per frame
    void Update() {

    }

    public void setFrameObject(string objects) {
        image.sprite = (Sprite)Data.sprites[objects];
        imageA.sprite = (Sprite)Data.sprites[objects];
    }


}
