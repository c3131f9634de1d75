/*
 * Each test loads scenes, drives the engine frame by frame, and checks the scripts' public fields,
 * live objects, PlayerPrefs and Engine.scene. Engine, input and saved values are static and
 * outlive each test. Every frame is 0.02 s of game time, so each timing assertion is really a
 * frame count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the engine, run one after another.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before each one. PlayerPrefs is not
    /// reset here, so every test that reads a saved value sets it first.
    /// </summary>
    public GameTests()
    {
        Application.isEditor = true;
        Input.touches.Clear();
        Input.mousePosition = new Vector3(0, 0, 0);
        Scenes.Register();
    }

    /// <summary>
    /// LoadScene only records the name; the following Frame loads the scene, sends Awake and Start,
    /// and runs one update.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    static void Run(float seconds)
    {
        // The -0.5 rounds seconds / 0.02 to the nearest frame count despite float error: Run(1)
        // gives 50 frames and Run(0.04f) gives 2.
        for (int i = 0; i < seconds / 0.02f - 0.5f; i++)
        {
            Engine.Frame();
        }
    }

    static T Find<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().Single();
    }

    static Vector3 TopRight()
    {
        // With the stub camera this is about (8.89, 5, 0), the world point at the top right corner
        // of the screen.
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
    }

    static bool Alive(GameObject o)
    {
        // Searches live objects only, so a removed object and an inactive one both count as not
        // alive.
        return Object.FindObjectsOfType<Transform>().Any(t => t.gameObject == o);
    }

    static GameObject Drop(GameObject prefab, float x, float y)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    [Fact]
    public void PreloaderFillsBarAndRadialThenActivatesMain()
    {
        Load("Preloader");
        var bar = Find<PreloaderBar>().bar;
        var radial = Find<PreloaderRadial>();
        var percents = new List<float>();
        Find<SceneAsyncLoad>().EventProgressHandler += (sender, e) =>
        {
            percents.Add(e.percent);
            Assert.Equal(e.percent, bar.rectTransform.anchorMax.x);
            Assert.Equal(e.percent, radial.bar.fillAmount);
        };
        var texts = new List<string>();
        // Runs at most 20 frames, and stops as soon as the preloader has handed over to another
        // scene.
        for (int i = 0; i < 20 && Engine.scene == "Preloader"; i++)
        {
            Engine.Frame();
            texts.Add(radial.txt.text);
        }
        Assert.Equal("Main", Engine.scene);
        Assert.Equal(percents.OrderBy(p => p), percents);
        Assert.Equal(1f, percents.Last());
        Assert.Equal("100", texts.Last());
        Assert.Equal(1f, bar.rectTransform.anchorMax.x);
        Assert.Equal(1f, radial.bar.fillAmount);

        // A scene holding only a loader whose completion handler sets doLoadedScene; after one
        // second it must have switched to Main.
        Engine.scenes["Loader"] = () => new GameObject("SceneAsyncLoad").AddComponent<SceneAsyncLoad>().EventCompleteHandler += (sender, e) => e.doLoadedScene = true;
        Load("Loader");
        Run(1);
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void MenuShowsBestScoreAndPlayLoadsGameOnce()
    {
        PlayerPrefs.SetFloat("Best Score", 4);
        Load("Main");
        Assert.Equal("Best Score : 4", Find<Main>().bestScore.text);
        var play = Find<Main>().playBtn;
        play.onClick.Invoke();
        Engine.Frame();
        Assert.Equal("Game", Engine.scene);
        var game = Find<GameController>();
        // The menu's button keeps its listeners after its scene is cleared, and invoking it again
        // must not load a second Game.
        play.onClick.Invoke();
        Engine.Frame();
        Assert.Same(game, Find<GameController>());
    }

    [Fact]
    public void RoundDropsThirteenShuffledAndSavesScoreBeforeGameOver()
    {
        Load("Game");
        var game = Find<GameController>();
        float top = TopRight().y, right = TopRight().x;
        var drops = new List<GameObject>();
        var times = new List<float>();
        var remaining = new List<string>();
        float caught = 0, exploded = 0;
        for (int i = 0; i < 1500 && Engine.scene == "Game"; i++)
        {
            foreach (var drop in GameObject.FindGameObjectsWithTag("Bowling").Concat(GameObject.FindGameObjectsWithTag("Bomb")).Except(drops))
            {
                drops.Add(drop);
                times.Add(Time.time);
                // Each drop must start fully on screen horizontally, at least half its 1 wide box
                // from either edge, and between the top edge and half a unit above it.
                Assert.InRange(drop.transform.position.x, -right + 0.5f, right - 0.5f);
                Assert.InRange(drop.transform.position.y, top, top + 0.5f);
            }
            remaining.Add(game.timeLeftTxt.text);
            caught = game.Toplanan;
            exploded = game.Patlayan;
            Program.FollowLowestBall();
            Engine.Frame();
        }
        Assert.Equal(13, drops.Count);
        Assert.Equal(10, drops.Count(d => d.tag == "Bowling"));
        Assert.Equal(3, drops.Count(d => d.tag == "Bomb"));
        var waits = times.Zip(times.Skip(1), (a, b) => b - a).ToList();
        Assert.InRange(waits.First(), 0.98f, 1.02f);
        Assert.InRange(waits.Last(), 0.56f, 0.6f);
        Assert.Equal(waits.OrderByDescending(w => w), waits);
        Assert.Equal("Remaining : 12", remaining.First());
        Assert.Equal("Remaining : 0", remaining.Last());
        Assert.Equal(10, caught);
        Assert.Equal(caught - exploded, PlayerPrefs.GetFloat("Score"));
        Assert.Equal("GameOver", Engine.scene);
    }

    [Fact]
    public void HatFollowsMouseClampedAndOnlyOneTouch()
    {
        Load("Game");
        var hat = Find<HatController>().transform;
        float right = TopRight().x;
        // Twice the screen width lies far past the right edge, so the hat is held at right - 1,
        // which keeps its 2 wide box inside.
        Input.mousePosition = new Vector3(Screen.width * 2, 0, 0);
        Engine.Frame();
        Assert.Equal(right - 1, hat.position.x, 3);
        Input.mousePosition = new Vector3(-Screen.width, 0, 0);
        Engine.Frame();
        Assert.Equal(1 - right, hat.position.x, 3);
        Assert.Equal(-3, hat.position.y, 3);

        Application.isEditor = false;
        // Outside the editor the hat follows the first touch: a quarter of the width maps to (0.25
        // * 2 - 1) * 8.89, about -4.44, which is -right / 2.
        Input.touches.Add(new Touch { position = new Vector2(Screen.width / 4f, 0) });
        Engine.Frame();
        Assert.Equal(-right / 2, hat.position.x, 3);
        Input.touches.Add(new Touch { position = new Vector2(Screen.width, 0) });
        Engine.Frame();
        Assert.Equal(-right / 2, hat.position.x, 3);
    }

    [Fact]
    public void HatCatchesBallAndBlowsUpBomb()
    {
        Load("Game");
        var game = Find<GameController>();
        var hat = Find<HatController>();
        var ball = Drop(game.BowlingPrefab, hat.transform.position.x, hat.transform.position.y);
        Engine.Frame();
        // The ball must be gone within two frames of being dropped onto the hat.
        Engine.Frame();
        Assert.False(Alive(ball));
        Assert.Equal(1, game.Toplanan);
        Assert.True(hat.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Score : 1", game.scoreTxt.text);

        var bomb = Drop(game.BombPrefab, hat.transform.position.x, hat.transform.position.y);
        var effects = bomb.GetComponent<BombPrefabController>().effects;
        // Counting 0.02 s frames from this catch: the bomb is gone by 0.06 s, the explosion is
        // live at 0.46 s but gone at 0.52 s, and the effects are live at 0.98 s but gone at 1.02
        // s.
        Engine.Frame();
        var explosion = Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == "Explosion").gameObject;
        Assert.Equal(1, game.Patlayan);
        // The effects are unparented, so Engine.Remove does not take them away with the bomb.
        Assert.All(effects, e => Assert.Null(e.transform.parent));
        Assert.All(effects, e => Assert.False(e.isPlaying));
        Run(0.04f);
        Assert.True(Alive(bomb));
        Run(0.02f);
        Assert.False(Alive(bomb));
        Assert.True(effects.All(e => Alive(e.gameObject)));
        Run(0.4f);
        Assert.True(Alive(explosion));
        Run(0.06f);
        Assert.False(Alive(explosion));
        Run(0.46f);
        Assert.True(effects.All(e => Alive(e.gameObject)));
        Run(0.04f);
        Assert.All(effects, e => Assert.False(Alive(e.gameObject)));
        Engine.Frame();
        // One catch minus one exploded bomb leaves a score of 0.
        Assert.Equal("Score : 0", game.scoreTxt.text);
    }

    [Fact]
    public void DeathZoneRemovesWhatFallsPastTheBottom()
    {
        Load("Game");
        var game = Find<GameController>();
        float right = TopRight().x;
        // Dropped near the right edge, just above the bottom edge at y -5; lowest keeps the ball's
        // last position before it is removed.
        var ball = Drop(game.BowlingPrefab, right - 0.5f, -4.5f);
        float lowest = 0;
        for (int i = 0; i < 50 && Alive(ball); i++)
        {
            lowest = ball.transform.position.y;
            Engine.Frame();
        }
        Assert.False(Alive(ball));
        Assert.InRange(lowest, -6f, -5f);
        Assert.Equal(1, game.Kacan);
        Assert.Equal("Score : 0", game.scoreTxt.text);
    }

    [Fact]
    public void GameOverSavesOnlyANewBestScoreAndItsButtonsLoadScenes()
    {
        PlayerPrefs.SetFloat("Best Score", 3);
        PlayerPrefs.SetFloat("Score", 5);
        Load("GameOver");
        var gameOver = Find<GameOver>();
        var audio = gameOver.GetComponent<AudioSource>();
        Assert.Equal("Score = 5", gameOver.scoreTxt.text);
        // A score of 5 beats the best of 3 and becomes the new best; the second load below, with a
        // score of 2, must leave it at 5.
        Assert.Equal(5, PlayerPrefs.GetFloat("Best Score"));
        Assert.True(gameOver.newBestScoreTxt.activeSelf);
        Assert.Same(gameOver.newBestScoreAudioClip, audio.clip);
        Assert.True(audio.isPlaying);

        PlayerPrefs.SetFloat("Score", 2);
        Load("GameOver");
        gameOver = Find<GameOver>();
        audio = gameOver.GetComponent<AudioSource>();
        Assert.Equal(5, PlayerPrefs.GetFloat("Best Score"));
        Assert.False(gameOver.newBestScoreTxt.activeSelf);
        Assert.Same(gameOver.gameOverAudioClip, audio.clip);
        Assert.True(audio.isPlaying);

        gameOver.restartBtn.onClick.Invoke();
        Engine.Frame();
        Assert.Equal("Game", Engine.scene);
        Load("GameOver");
        Find<GameOver>().maintBtn.onClick.Invoke();
        Engine.Frame();
        Assert.Equal("Main", Engine.scene);
    }
}
