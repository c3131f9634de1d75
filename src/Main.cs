/*
 * Shows the stored Best Score, which is 0 when none is saved, and loads the Game scene when the
 * play button is clicked, removing its listener first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main : MonoBehaviour {

    public Button playBtn;
    public Text bestScore;
    void Awake()
    {
        playBtn.onClick.AddListener(
        ()=>{
                PlayBtnOnClickHandler();
            }
        );

        bestScore.text = "Best Score : " + PlayerPrefs.GetFloat("Best Score");
    }
    void PlayBtnOnClickHandler()
    {
        playBtn.onClick.RemoveAllListeners();
        SceneManager.LoadScene("Game");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
