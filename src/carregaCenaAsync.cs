/*
 * Loads one fixed scene in the background, fills a circular image with the load progress and lets
 * the scene activate once loading is finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class carregaCenaAsync : MonoBehaviour {
    public Image circularSilder;

    void Start () {
        circularSilder.fillAmount = 0;
        StartCoroutine (AsynchronousLoad ("cena3 mep predios novos"));
    }
	
	
	void Update () {
		
	}

    IEnumerator AsynchronousLoad (string scene) {

        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync (scene);
        ao.allowSceneActivation = false;

        while (!ao.isDone) {
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01 (ao.progress / 0.9f);
            circularSilder.fillAmount = progress;

            // Loading completed
            if (ao.progress == 0.9f) {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }

    }
}
