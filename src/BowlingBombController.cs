using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class BowlingBombControllerEventComplete : EventArgs {}
public class BowlingBombController {

    GameController gcs;

    //oluşturulması için gerekli özellikler
	GameObject Bowling;
    GameObject Bomb;

    //ekran boyutları
    Vector3 camSize;

	[HideInInspector]
	public event EventHandler<BowlingBombControllerEventComplete> EventCompleteHandler;
    
    //her bir top oluşturuldu aktarılan süre
    float rangeTimeScalePercent;

    //topların toplam geçeceği süre yaklaşık
    float rangeTime;
	public float rangeTimeMax = 1f;
	public float rangeTimeMin = 0.5f;


    //oluşacak top miktarı ve bomba miktarı toplamları 13
    public int BowlingCount = 10;
	public int BombCount = 3;

	int index = -1;
    //içerisinde 10 adet 0 ve 3 adet 1 olan bir dizi oluşturuyoruz bu diziyi rasgele yani karıştırıyoruz.10 adet 0 olan topları ve 3 adet 1 olan bombaları oluşturuyoruz sırayla oluşturmaması için bu dizeyi kullanıyoruz
    ArrayList randomBallTypeList;
	public BowlingBombController(GameController _gcs, GameObject BowlingPrefab, GameObject BombPrefab)
	{
        gcs = _gcs;
        Bowling = BowlingPrefab;
		Bomb = BombPrefab;

		randomBallTypeList = new ArrayList ();


		for (int i = 0; i < BowlingCount; i++) 
		{
			randomBallTypeList.Add (0);
		}
		
		for (int i = 0; i < BombCount; i++) 
		{
			randomBallTypeList.Add (1);
		}

		Shuffle (randomBallTypeList);

		// Each spawn shortens the wait by this step, so with 13 entries and 1 to 0.5 seconds the
		// step is about 0.038 seconds.
		rangeTimeScalePercent = (rangeTimeMax - rangeTimeMin) / randomBallTypeList.Count;
		rangeTime = rangeTimeMax;

        gcs.StartCoroutine(spawn());
	}
 
	IEnumerator spawn()
	{
		// Index starts at -1, so the loop runs once per list entry and ends when index reaches
		// Count - 1.
		while (index < randomBallTypeList.Count - 1) 
		{
			Create ();
			// The first wait uses index 0 and the last uses index 12, so waits fall from 1 toward
			// about 0.54 seconds; the counts must be set before construction, since the list is
			// built here.
			yield return new WaitForSeconds (rangeTime - index * rangeTimeScalePercent);
		}
		// Raised right after the last spawn, while balls may still be falling; this throws if no
		// handler has subscribed.
		EventCompleteHandler(this, new BowlingBombControllerEventComplete());
	}

	
	public void Create()
	{
		index++;

		// Screen size is read on every spawn, so a resize or rotation is picked up.
		camSize = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		// Shrinking x by the ball's half width keeps it fully inside the screen; raising y puts
		// the ball just above the top edge.
		camSize.x -= Bowling.GetComponent<Renderer>().bounds.extents.x;
		camSize.y += Bowling.GetComponent<Renderer>().bounds.extents.y;

		Vector3 spawnPosition = new Vector3 (UnityEngine.Random.Range (-camSize.x, camSize.x), camSize.y, 0);
		
		//üretilen objenin bowling yada bomba olduğu tespit edilir ve Dizideki sıraya göre hangi obje oluşturmacağına karar veriyor
		GameObject _prefab = (int)randomBallTypeList [index] == 0 ? Bowling : Bomb;

		UnityEngine.Object.Instantiate (_prefab, spawnPosition, Quaternion.identity);
	
    }
	
    public int KalanBall()
    {
		// Counts entries not yet spawned: 13 before the first spawn, 0 after the last.
		return randomBallTypeList.Count - 1 - index;
	}

    //topların rasgele oluşması için kullanılmıştır
    //dizide iki ögeyi seçiyoruz ve yerlerini değiştiriyoruz art arda aslında hangisini oluşturmacağımıza karar veriyoruz
	void Shuffle(ArrayList ary)
	{
		for (int i = 0; i < ary.Count; i++) 
		{
			int temp = (int)ary [i];
			// The range upper bound is exclusive, so randomIndex runs from i to Count - 1 and each
			// order is equally likely.
			int randomIndex = UnityEngine.Random.Range (i, ary.Count);
			ary [i] = ary [randomIndex];
			ary [randomIndex] = temp;
		}
	}
}
