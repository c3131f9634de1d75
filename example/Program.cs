/*
 * Loads the preloader scene, then loops over Engine.Frame and reacts to each scene change. In Main
 * it clicks play, and in GameOver it clicks the button back to Main. It returns on the second
 * arrival at Main, so exactly one round is played.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Runs the game as the engine would, plays it as a user would and prints the visible texts whenever they change.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Preloader");
        string shown = "", scene = null;
        int menus = 0;
        while (true)
        {
            Engine.Frame();
            string texts = string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text));
            if (texts != shown)
            {
                System.Console.WriteLine(shown = texts);
            }
            if (Engine.scene != scene)
            {
                scene = Engine.scene;
                // Because && short-circuits, menus counts only arrivals at Main; the first
                // arrival, from the preloader, falls through to click play.
                if (scene == "Main" && ++menus == 2)
                {
                    return;
                }
                if (scene == "Main")
                {
                    Object.FindObjectsOfType<Main>()[0].playBtn.onClick.Invoke();
                }
                if (scene == "GameOver")
                {
                    Object.FindObjectsOfType<GameOver>()[0].maintBtn.onClick.Invoke();
                }
            }
            FollowLowestBall();
        }
    }

    // Puts the mouse under the lowest falling bowling ball.
    public static void FollowLowestBall()
    {
        var ball = GameObject.FindGameObjectsWithTag("Bowling").OrderBy(b => b.transform.position.y).FirstOrDefault();
        if (ball != null)
        {
            float width = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
            // Inverts ScreenToWorldPoint on x. With width 5 * 960 / 540 ≈ 8.89, a ball at x 4.44
            // gives (0.5 + 1) / 2 * 960 = 720 pixels.
            Input.mousePosition = new Vector3((ball.transform.position.x / width + 1) / 2 * Screen.width, 0, 0);
        }
    }
}
