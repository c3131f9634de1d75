/*
 * Loads a named scene in the background one frame after Start, holding back activation. Each frame
 * it raises a progress event with the loader's progress rescaled from 0–0.9 to 0–1. Once loading
 * reaches 0.9 it raises a complete event, and activation is released when a handler sets
 * doLoadedScene or when no complete listener exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class EventComplete : System.EventArgs
{
    public bool doLoadedScene;
}
public class EventProgress : System.EventArgs
{
    public float percent;
    public EventProgress(float percent)
    {
        this.percent = percent;
    }
}

public class SceneAsyncLoad : MonoBehaviour
{
    public string loadSceneName = "Main";

    [HideInInspector]
    public event EventHandler<EventComplete> EventCompleteHandler;
    [HideInInspector]
    public event EventHandler<EventProgress> EventProgressHandler;

    void Start()
    {
        StartCoroutine(SceneAsync(loadSceneName));
    }

    IEnumerator SceneAsync(string scene)
    {
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);

        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // Dividing by 0.9 makes the held-back stage read as 1, e.g. 0.45 becomes 0.5.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            EventProgressHandler?.Invoke(this, new EventProgress(progress));
 
            // Exact equality works because progress halts at exactly 0.9 while activation is held
            // off; complete fires every frame until a handler sets doLoadedScene, or none listens.
            if (ao.progress == 0.9f)
            {
                EventComplete e = new EventComplete();
                EventCompleteHandler?.Invoke(this, e);
                ao.allowSceneActivation = e.doLoadedScene || EventCompleteHandler == null;
            }
            yield return null;
        }
    }
}
