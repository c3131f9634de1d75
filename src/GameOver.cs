/*
 * Shows the score saved by the last round. If that score beats the stored Best Score, it is saved
 * as the new best, the new-best text is shown and the other clip plays instead. The two buttons
 * load the Game or Main scene after removing their listeners.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    public Button restartBtn;
    public Button maintBtn;
    public Text scoreTxt;
    public GameObject newBestScoreTxt;
    public AudioClip gameOverAudioClip;
    public AudioClip newBestScoreAudioClip;

    float score;

    void Awake()
    {
        AudioSource myAudio = GetComponent<AudioSource>();
        myAudio.clip = gameOverAudioClip;

        restartBtn.onClick.AddListener(()=>{RestartBtnOnClickHandler();});
        maintBtn.onClick.AddListener(()=>{MainBtnOnClickHandler();});


        // Both keys read 0 when absent, so on a first run any positive score counts as a new best.
        score = PlayerPrefs.GetFloat("Score");
        scoreTxt.text = "Score = " + score;

        if(score > PlayerPrefs.GetFloat("Best Score"))
        {
            PlayerPrefs.SetFloat("Best Score",score);
            newBestScoreTxt.SetActive(true);
            myAudio.clip = newBestScoreAudioClip;
        }
        myAudio.Play();
    }

    void RestartBtnOnClickHandler()
    {
        RemoveUIHandler();
        SceneManager.LoadScene("Game");
    }
    void MainBtnOnClickHandler()
    {
        RemoveUIHandler();
        SceneManager.LoadScene("Main");
    }

    void RemoveUIHandler()
    {
        restartBtn.onClick.RemoveAllListeners();
        maintBtn.onClick.RemoveAllListeners();
    }

}
