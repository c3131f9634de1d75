using UnityEngine;

public class HatController : MonoBehaviour {

 
 
    public GameObject GameControllerGO;
    GameController gcs;

    Vector3 camSize;

    AudioSource myAudio;
	
	void Awake () {
        gcs = GameControllerGO.GetComponent<GameController>();

        myAudio = GetComponent<AudioSource>();
        
        //kameranın boyutu
        UpdateSize();
    }

    void UpdateSize()
    {
        //kameranın boyutu
        camSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // Pulls the limits 1 unit in on x and 2 on y so the hat stays on screen, assuming it is
        // about 2 units wide.
        camSize.x--;
        camSize.y -= 2;
    }
    //kodlar Hat prefab objesine atıyor
    void FixedUpdate ()
    {
        //kaydırma sadece kameranın içinde olmalı! fırın sağa doğru sola doğru kaymak için kullanıyoruz biz sadece yatay olarak sağa koyarız sola gtürürüz
        UpdateSize();
        //editör çalışırken aşağıdakod kod çalışır
        if (Application.isEditor) 
		{
			// In the editor the hat follows the mouse on every frame, with no button press.
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			float x = Mathf.Clamp (mousePosition.x, -camSize.x, camSize.x);
            //fareye göre nesnenin yeri değiştiriliyor y=-camSize çünkü hat prefab bizim aşalarmızda bir yerde duruyor
            GetComponent<Rigidbody2D>().MovePosition(new Vector3(x,-camSize.y, 0));
			

		}//diğer android gibi telefonalrda çalışlaak istediğimiz için aşağıdaki kod bloğu gerekliydi  
		else if(Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch (0);

			Vector3 screenSize = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width, Screen.height, 0));
			// Maps touch x from 0 to Screen.width onto -screenSize.x to screenSize.x, clamped like
			// the editor path.
			float x = Mathf.Clamp((-screenSize.x) + (screenSize.x * 2) * (touch.position.x / Screen.width), -camSize.x, camSize.x); 

			GetComponent<Rigidbody2D>().MovePosition (new Vector3(x,-camSize.y, 0)); 
		}
	}

	void OnTriggerEnter2D(Collider2D col)

	{
        //oluşan topu yakaladı mı topu kakmadı mı
        if (col.gameObject.tag == "Bowling")
        {
            Destroy(col.gameObject);
            gcs.Toplanan++;
            myAudio.Play();
        }
        // A bomb can be counted both here and in OnCollisionEnter2D if its colliders allow both
        // callbacks.
        if (col.gameObject.tag == "Bomb")
        {
            //bomba için daha geniş kapsamlı efekt verdiğimiz için
            col.gameObject.GetComponent<BombPrefabController>().DoDestroy();
            gcs.Patlayan++;

        }
    }
	
   

    void OnCollisionEnter2D(Collision2D cols)
    {
        if (cols.gameObject.tag == "Bomb")
		{
			//bomba için daha geniş kapsamlı efekt verdiğimiz için
			cols.gameObject.GetComponent<BombPrefabController>().DoDestroy();
            gcs.Patlayan++;

        }
    }
	
	
}
