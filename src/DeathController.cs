/*
 * Sizes this trigger from the camera's top-right world corner every frame and destroys anything
 * that enters it, adding one to the game controller's Kacan count.
 */
using UnityEngine;


public class DeathController : MonoBehaviour {

    public GameObject GameController;
    private GameController gcs;

    void Awake()
    {
        gcs = GameController.GetComponent<GameController>();
    }
	private void Update()
	{
        // This is 2 world units of padding past each screen edge, e.g. a camSize of (5,3) gives a
        // scale of (14,10) and a y position of 5.
        var objectSize = new Vector3(2, 2, 1);

        var camSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height, 0));
        transform.localScale = new Vector3((camSize.x + objectSize.x) * 2, (camSize.y + objectSize.y) * 2, 1);
        transform.position = new Vector3(0, camSize.y + objectSize.y, 0); 
    }
    private void OnTriggerEnter2D(Collider2D col)
	{
        Destroy (col.gameObject);
        gcs.Kacan++;
    }
}
