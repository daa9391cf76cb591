/*
 * Loads a prefab from Resources and instantiates it asynchronously as a child when the main camera
 * is within minDistFromCamera. It destroys the instance and unloads unused assets when the camera
 * is farther away. The check repeats through InvokeRepeating. hasInstantiated prevents repeated
 * loads while near and is cleared by DestroyObjectNow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xefier.Threading.Asynchronous;

public class InstanciaObjAsync : MonoBehaviour
{
    public string resourcePath;
    GameObject prefab;
    Async<GameObject> asyncObj;
    bool hasInstantiated = false;
    Transform curCamera;
    public float minDistFromCamera = 500f;
    public float timeToCheckDist = 5f;

    private void Awake()
    {
        curCamera = Camera.main.transform;
        // The interval is picked once, between 0.8 and 1.3 times timeToCheckDist, e.g. 5 gives 4
        // to 6.5 seconds, so instances with the same setting check at differing intervals.
        InvokeRepeating("CheckDistFromCamera", 1f, UnityEngine.Random.Range(timeToCheckDist*0.8f, timeToCheckDist * 1.3f));
    }
    void CheckDistFromCamera()
    {
        UnityEngine.Debug.Log(gameObject.name + " state of asyncObj:" + asyncObj);
        UnityEngine.Debug.Log(gameObject.name + " state of the asset prefab:" + prefab);

        if (Vector3.Distance(curCamera.position, transform.position) < minDistFromCamera)
        {
            InstantiateNow();
        }
        else
        {
            // This runs on every check while far, even when nothing is loaded, and
            // UnloadUnusedAssets runs each time.
            DestroyObjectNow();
        }
    }

    void InstantiateNow()
    {
        if (hasInstantiated)
            return;
        hasInstantiated = true;
        StartCoroutine(InstantiateObject());
    }

    IEnumerator InstantiateObject()
    {
        ResourceRequest request = Resources.LoadAsync(resourcePath);
        while (!request.isDone)
            yield return null;
    
        prefab = (GameObject)request.asset;
   
        asyncObj = Async.Instantiate(prefab, transform.position, transform.rotation, transform);
        // When the instance is ready, its local transform is reset so it sits exactly on this
        // object.
        asyncObj.Ready += obj =>
        {
            Reset(obj.Instance);
        };
        yield return new WaitForSeconds(0f);
    }
    private GameObject GetPrefabEditor()
    {
        return Resources.Load<GameObject>(resourcePath);
    }

    void DestroyObjectNow()
    {
   
        // A load still running is stopped, so it cannot place an object after this.
        StopAllCoroutines();
        try
        {
            // Any exception inside this block is swallowed, and hasInstantiated is still cleared
            // below.
            Async.Destroy(asyncObj);
            asyncObj = null;
            Destroy(prefab);
            prefab = null;
        }
        catch
        {

        }
        Resources.UnloadUnusedAssets();

        hasInstantiated = false;
    }

    void Reset(GameObject instance)
    {
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localRotation = Quaternion.identity;
        instance.transform.localScale = Vector3.one;
    }
}
