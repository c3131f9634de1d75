/*
 * Follows a SceneAsyncLoad on another object. Progress events stretch the bar image's right anchor
 * to the given fraction, and the complete event fills it, permits scene activation through
 * doLoadedScene and unsubscribes both handlers.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PreloaderBar : MonoBehaviour
{
    public GameObject SceneAsyncLoadGo;
    SceneAsyncLoad sceneAsyncLoad;
    public Image bar;
    void Awake()
    {
        sceneAsyncLoad = SceneAsyncLoadGo.GetComponent<SceneAsyncLoad>();
        sceneAsyncLoad.EventProgressHandler += OnEventProgressHandler;
        sceneAsyncLoad.EventCompleteHandler += OnEventCompleteHandler;
    }

    public void OnEventCompleteHandler(System.Object obj, EventComplete e)
    {
        setPercent(1);
        e.doLoadedScene = true;
        // Once these are removed, EventCompleteHandler may become null, which SceneAsyncLoad also
        // treats as permission to activate the scene.
        sceneAsyncLoad.EventProgressHandler -= OnEventProgressHandler;
        sceneAsyncLoad.EventCompleteHandler -= OnEventCompleteHandler;
    }
    public void OnEventProgressHandler(System.Object obj, EventProgress e)
    {
        setPercent(e.percent);
    }
    public void setPercent(float percent)
    {
        //barı doldurma
        bar.rectTransform.anchorMax = new Vector2(percent, 1);
    }
}
