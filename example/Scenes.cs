/*
 * Register fills Engine.scenes. Engine.Load later clears the old objects and calls the matching
 * builder with Engine.building set, so no Awake runs until the whole scene exists with every
 * reference set here. Templates are made inactive, which keeps them out of every live lookup until
 * they are cloned or switched on.
 */
using UnityEngine;
using UnityEngine.UI;

// Builds each scene's objects in code, as the engine would load them from the scene files.
public static class Scenes
{
    /// <summary>
    /// Must run before any LoadScene is served, because Engine.Load indexes scenes by name and
    /// throws KeyNotFoundException on an unknown one.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Preloader"] = Preloader;
        Engine.scenes["Main"] = Menu;
        Engine.scenes["Game"] = Game;
        Engine.scenes["GameOver"] = GameOver;
    }

    static void Preloader()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var loader = new GameObject("SceneAsyncLoad");
        loader.AddComponent<SceneAsyncLoad>();
        var bar = new GameObject("Bar").AddComponent<PreloaderBar>();
        bar.SceneAsyncLoadGo = loader;
        bar.bar = bar.gameObject.AddComponent<Image>();
        var radial = new GameObject("Radial").AddComponent<PreloaderRadial>();
        radial.SceneAsyncLoadGo = loader;
        radial.bar = radial.gameObject.AddComponent<Image>();
        radial.txt = radial.gameObject.AddComponent<Text>();
    }

    static void Menu()
    {
        var main = new GameObject("Main").AddComponent<Main>();
        main.playBtn = main.gameObject.AddComponent<Button>();
        main.bestScore = NewText("Best Score");
    }

    static void Game()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var gc = new GameObject("GameController").AddComponent<GameController>();
        gc.scoreTxt = NewText("Score");
        gc.timeLeftTxt = NewText("Remaining");
        gc.BowlingPrefab = NewDrop("Bowling");
        gc.BombPrefab = NewDrop("Bomb");
        var bomb = gc.BombPrefab.AddComponent<BombPrefabController>();
        // Not parented to the bomb, so Instantiate does not clone it: every bomb copy's explosion
        // field keeps pointing at this one inactive object.
        bomb.explosion = new GameObject("Explosion");
        bomb.explosion.SetActive(false);
        bomb.effects = new[] { NewEffect(bomb, "Smoke"), NewEffect(bomb, "Sparks") };

        gc.hat = new GameObject("Hat");
        // The hat sits at y -3, the height the tests expect it to keep while it follows the
        // pointer.
        gc.hat.transform.position = new Vector3(0, -3, 0);
        gc.hat.AddComponent<HatController>().GameControllerGO = gc.gameObject;
        gc.hat.AddComponent<AudioSource>().clip = new AudioClip { name = "catch" };
        // With gravity scale 0, the Physics step adds nothing to the hat's fall, so it stays at y
        // -3.
        gc.hat.AddComponent<Rigidbody2D>().gravityScale = 0;
        // A trigger box 2 wide and 1 high. Since one collider of each pair is a trigger, overlaps
        // with drops arrive as OnTriggerEnter2D rather than OnCollisionEnter2D.
        NewBox(gc.hat, new Vector2(2, 1), new Vector2(0, 0), true);

        var death = new GameObject("Death");
        death.AddComponent<DeathController>().GameController = gc.gameObject;
        // DeathController centres the zone 2 above the top, 2 * (top + 2) high: this box is its strip under the bottom.
        NewBox(death, new Vector2(1, 0.1f), new Vector2(0, -0.975f), true);
    }

    static void GameOver()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var screen = new GameObject("GameOver");
        screen.AddComponent<AudioSource>();
        var gameOver = screen.AddComponent<GameOver>();
        gameOver.restartBtn = new GameObject("Restart").AddComponent<Button>();
        gameOver.maintBtn = new GameObject("Main").AddComponent<Button>();
        gameOver.scoreTxt = NewText("Score");
        // Starts hidden; the tests expect it to be shown only when the saved score beats the best
        // score.
        gameOver.newBestScoreTxt = NewText("New Best Score").gameObject;
        gameOver.newBestScoreTxt.GetComponent<Text>().text = "New best score!";
        gameOver.newBestScoreTxt.SetActive(false);
        gameOver.gameOverAudioClip = new AudioClip { name = "game over" };
        gameOver.newBestScoreAudioClip = new AudioClip { name = "new best score" };
    }

    static Text NewText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    static GameObject NewDrop(string tag)
    {
        var drop = new GameObject(tag) { tag = tag };
        // Inactive, so the template is never found by tag or sent Start or Update; Instantiate
        // switches each copy on.
        drop.SetActive(false);
        drop.AddComponent<Renderer>().bounds.extents = new Vector3(0.5f, 0.5f, 0);
        drop.AddComponent<Rigidbody2D>();
        NewBox(drop, new Vector2(1, 1), new Vector2(0, 0), false);
        return drop;
    }

    static ParticleSystem NewEffect(BombPrefabController bomb, string name)
    {
        var effect = new GameObject(name);
        // Parenting makes the effect part of the bomb: Clone copies children along with their
        // parent, Remove takes them with it, and the effect is live only while the bomb is.
        effect.transform.parent = bomb.transform;
        return effect.AddComponent<ParticleSystem>();
    }

    static void NewBox(GameObject owner, Vector2 size, Vector2 offset, bool isTrigger)
    {
        var box = owner.AddComponent<Collider2D>();
        box.size = size;
        box.offset = offset;
        box.isTrigger = isTrigger;
    }
}
