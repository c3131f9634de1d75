/*
 * Runs a round. Awake builds the spawner that drops bowling balls and bombs and subscribes to its
 * completion event, which waits one second, saves the score and loads the GameOver scene. Other
 * components raise the public counters, and each FixedUpdate rewrites the remaining-ball and score
 * texts from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {


    public Text scoreTxt;
    public Text timeLeftTxt;
    public GameObject hat;

    public GameObject BowlingPrefab;
    public GameObject BombPrefab;

    /// <summary>
    /// Score is Toplanan minus Patlayan, so Kacan never changes it.
    /// </summary>
    public float Toplanan;
    public float Patlayan;
    public float Kacan;

    BowlingBombController bbc;
    float score;
    void Awake()
    {
        bbc = new BowlingBombController(this, BowlingPrefab, BombPrefab);
        bbc.EventCompleteHandler += OnBowlingBombControllerEventCompleteHandler;
        UpdateUI();
    }
    void FixedUpdate()
    {
        UpdateUI();
    }
    void UpdateUI()
    {
        //henüz oluşturulmamış top sayısı gösteriliyor
        timeLeftTxt.text = "Remaining : " + bbc.KalanBall();

        //topalnan toplardan patlayan toplalr çıkarılıyor
        score = Toplanan - Patlayan;
        scoreTxt.text = "Score : " + (score);
    }
 
    IEnumerator GameOver()
    {
       
        yield return new WaitForSeconds(1f);

        //kaydediyoruz oyun biterse sonradan Game Over olan sahnede tekrar gösterebiliriz
        PlayerPrefs.SetFloat("Score", score);

        SceneManager.LoadScene("GameOver");
    }
    public void OnBowlingBombControllerEventCompleteHandler(System.Object obj, BowlingBombControllerEventComplete e)
    {
        StartCoroutine(GameOver());
    }

}
