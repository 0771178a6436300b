/*
 * Runs the flicker transition between the camera on this object and oldSceneCam, then ends the
 * intro. TransferToOld starts a coroutine that swaps the two cameras at shrinking intervals. When
 * the interval drops below timeDuration, the coroutine clears the subtitle, fades from white,
 * tells the cargo drone to switch cameras, marks the intro as finished, saves, and destroys the
 * parent object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CameraJumpBehavior : MonoBehaviour {

    public Text subtitle;
    public GameObject cargoDrone;

    public Camera oldSceneCam;
    private Camera modernSceneCam;

    private float timeDuration = 0.0f;

    public bool startTransitionSound = false;

    private bool right = true;
    private bool switchOn = true;

    public float spawnRate = 0.5f;

    // Use this for initialization
    void Start () {

        modernSceneCam = transform.GetComponent<Camera>();
        // The loop stops once spawnRate, lowered by 0.03 per swap starting from 0.5, falls below
        // this value, which takes about 20 swaps.
        timeDuration = -0.1f;

    }
	
	// Update is called once per frame
	void Update () {

	}

    public void TransferToOld() {

        StartCoroutine(SpawnAsteroids(0.1f));

    }

    IEnumerator SpawnAsteroids(float second) {

        yield return new WaitForSeconds(second);

        while (switchOn)
        {

            if (spawnRate >= timeDuration)
            {
                spawnRate -= 0.03f;
                if (right)
                {
                    right = !right;
                    oldSceneCam.enabled = false;
                    modernSceneCam.enabled = true;
                    
                }
                else
                {
                    right = !right;
                    oldSceneCam.enabled = true;
                    modernSceneCam.enabled = false;
                }

                // The interval runs 0.5, 0.47, 0.44, 0.41, so the flag turns on during the third
                // swap.
                if (spawnRate < 0.415f)
                {
                    startTransitionSound = true;
                }

            }
            else if (spawnRate < timeDuration)
            {

                switchOn = false;

                subtitle.GetComponent<Text>().text = string.Empty;

                Data.screenFadeInWhite.gameObject.SetActive(true);
                Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);

                cargoDrone.GetComponent<CargoDrone0Behavior>().OnChangeObserveCamera_CargoDrone1();

                Data.ModernKidsRoomAnimationFinished = true;

                // With no current file name, the default Save overload is used.
                if (Data.curFileName.Equals(string.Empty)) {

                    SaveFilesSecurity.Save();

                } else if (!Data.curFileName.Equals(string.Empty)) {

                    SaveFilesSecurity.Save(Data.curFileName);

                }

                Destroy(transform.parent.gameObject);

            }

            yield return new WaitForSeconds(spawnRate);
        }

    }

}
