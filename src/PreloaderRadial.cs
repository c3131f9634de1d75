/*
 * Follows a SceneAsyncLoad. Each progress fraction sets the image's fill amount and a percent
 * label, and the complete event fills to 1, sets doLoadedScene so the scene may activate, and
 * unsubscribes both handlers.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PreloaderRadial : MonoBehaviour
{
    public GameObject SceneAsyncLoadGo;
    SceneAsyncLoad sceneAsyncLoad;
    public Image bar;
    public Text txt;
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
        sceneAsyncLoad.EventProgressHandler -= OnEventProgressHandler;
        sceneAsyncLoad.EventCompleteHandler -= OnEventCompleteHandler;
    }
    public void OnEventProgressHandler(System.Object obj, EventProgress e)
    {
        setPercent(e.percent);
    }
    public void setPercent(float percent)
    {
        bar.fillAmount = percent;
        // Ceil rounds up, so 0.301 shows 31 and any progress above zero shows at least 1.
        txt.text = Mathf.Ceil(percent * 100) + "";
    }
}
