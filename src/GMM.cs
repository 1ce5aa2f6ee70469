/*
 * Runs one session of a cube-tapping grid game. It derives the column x positions and cube width
 * from the camera's view, builds a grid of cell bounds, and fills it with cubes from a shared
 * pool, either all at once or through a timed spawning coroutine. Update raycasts each click:
 * ordinary cubes go to the blaster, and bonus cubes go to handlers that clear a row, a column, all
 * cubes of one name or a neighbourhood. Cleared spots are passed to a refill coroutine, and every
 * scoring call updates the PlayerPrefs-backed last and best scores. Cubes move from boxesPool into
 * liveCubes as they spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;

public class GMM : MonoBehaviour {

	public GameObject cubeCrushAudio;
	public AudioSource bgmusicSound;
	public AudioSource rangedBonusSound;
	public AudioSource rangedBonusSound2;
	[HideInInspector]
	public GrideBoxes[] grideboxes1;
	[HideInInspector]
	public GrideBoxes[] grideboxes2;

	public GameObject swashsound;
	public GameObject lineClearSound;
	public GameObject LifeSaverBonusObj;
	public CheckCubesToBlast cubeBlaster;
	public Transform baseObject;
	public List<GameObject> effects0;
	public List<GameObject> effects1;
	public List<GameObject> splatEffects;
	public List<EffectsList> effects;
	public GameObject splatEffect;
	public Transform upperLimit;
	public Text bestscoreobj;
	public Text scoretextobj;
	public Text coinsTextobj;
	public Text lifeCount;
	public Vector3 startCubepos;
	public LayerMask cubeHitLayer;

	public int score;
	public int coins;
	public int LifeSaverBonusCount;
	/// <summary>
	/// Overwritten by FillPositions from the screen width, so any inspector value is replaced
	/// before the grid is built.
	/// </summary>
	public float cubeWidth;
	public float bottomYPos;
	public static bool isGameStarted;
	public static bool isGameOver;
	public Camera cam;
	public Transform poolContainer;

	/// <summary>
	/// Colour bag for GetMatName; each refill holds every colour index exactly three times.
	/// </summary>
	List<int> cubematNames;


	/// <summary>
	/// Bag of column indices not yet drawn by GetRandomXpos; the nonstop row spawner reads its
	/// Count to know when a row is complete.
	/// </summary>
	public List<int> xposListIndexes;

	/// <summary>
	/// Centre x of each column, filled once by FillPositions and shared by the grid builder and
	/// GetRandomXpos.
	/// </summary>
	List<float> columnXPositions;
	List<float> destroyedCubePositions;

	public GameObject boxObj;

	public GameObject restartButton;
	public GameObject gameOverScreen;

	/// <summary>
	/// A spawned cube is removed from boxesPool and added to liveCubes; the Contains check at each
	/// spawn keeps liveCubes free of duplicates.
	/// </summary>
	public List<GameObject> boxesPool;
	public List<GameObject> liveCubes;

	List<Collider> disabledColls;
	public List<Collider> sameColored;

	public int LifeSaverBonusIndex=-1;
	static public float boxCreationSpeed=0.5f;
	static public  float boxCreationSpeed2=2f;

	public int colsNumber=9;
	public float spaceing=0.1f;
	public float gridDistance=10;
	public bool isHbonus=false;

	/// <summary>
	/// Best-score threshold; ScoreCalculation raises it by 20 past Best once Best has reached it.
	/// </summary>
	public int target=20;
	/// <summary>
	/// Delay between single-cube spawns in nonstop mode; it shrinks by 0.001 per spawn and stops
	/// shrinking once below 0.1, about 400 spawns from 0.5.
	/// </summary>
	public	float waitTime=0.5f;

	/// <summary>
	/// Rows start half a cube above the base object's top face and step by cubeWidth; a row is kept
	/// only while the row above it would still end below upperLimit. Example: base top 0, cubeWidth
	/// 1, upperLimit 5 gives rows 0.5, 1.5 and 2.5, since 3.5 + 1 is not below 4.5.
	/// </summary>
	public void CreateGrideBoxes(){
		List<float> xpos = new List<float>(columnXPositions);

		List<float> ypos = new List<float>();
		float fixedz = baseObject.position.z;
		float positionAt = baseObject.position.y + baseObject.localScale.y/2 + cubeWidth/2;
		bool isRunning = true;

		while (isRunning) {
			if ((positionAt + cubeWidth) < upperLimit.position.y - cubeWidth/2) {
				ypos.Add (positionAt);
				positionAt = positionAt + cubeWidth;
			} else {
				isRunning = false;
			}
		}



		grideboxes1 =new GrideBoxes[xpos.Count];
		for (int i = 0; i < xpos.Count; i++) {
			grideboxes1[i].Boundbox=new Bounds[ypos.Count];
			for (int j = 0; j < ypos.Count; j ++) {
				
				grideboxes1[i].Boundbox[j]=new Bounds(new Vector3(xpos[i], ypos[j], fixedz),Vector3.one*cubeWidth);
			}

		}


		grideboxes2 =new GrideBoxes[ypos.Count];
		for (int j = 0; j < ypos.Count; j ++) {
			grideboxes2[j].Boundbox=new Bounds[xpos.Count];
			for (int i = 0; i < xpos.Count; i++) {
				
				grideboxes2[j].Boundbox[i]=new Bounds(new Vector3(xpos[i], ypos[j], fixedz),Vector3.one*cubeWidth);
			}

		}
	}

	/// <summary>
	/// Draws a column without replacement and reports its index through positionIndex. The bag is
	/// refilled at the start of a call only when it is empty, so with 9 columns nine calls return
	/// each column once in random order and the bag stays empty until the tenth call.
	/// </summary>
	public float GetRandomXpos(ref int positionIndex){
		if (xposListIndexes == null) {
			xposListIndexes = new List<int> ();
		}
		if (xposListIndexes.Count == 0) {
			for (int i = 0; i < columnXPositions.Count; i++) {
				xposListIndexes.Add (i);
			}
		} 
		float retvalue = 0.0f;
		int selctedIndex= UnityEngine.Random.Range (0, xposListIndexes.Count);
		retvalue=columnXPositions [xposListIndexes[selctedIndex]];
		positionIndex = xposListIndexes [selctedIndex];
		xposListIndexes.RemoveAt (selctedIndex);
		return retvalue;
	}

	/// <summary>
	/// An empty bag is refilled with three shuffled passes over all colours, so with 4 colours it
	/// holds 12 entries. A random entry is then drawn, and Remove drops one entry of that value, so
	/// colours come out evenly across each refill.
	/// </summary>
	public int GetMatName(){
	
		if (cubematNames == null) {
			cubematNames = new List<int> ();
		}
		if (cubematNames.Count == 0) {
			List<int> dynamicList = new List<int> ();
			for (int i =0; i < StaticValues.colorsCount; i++	) {
				dynamicList.Add (i);
			}

			for (int j = 0; j < 3; j++) {
				if(dynamicList.Count==0){
					for (int i =0; i < StaticValues.colorsCount; i++	) {
						dynamicList.Add (i);
					}
				}
				while (dynamicList.Count > 0) {
					int selectedIndex = UnityEngine.Random.Range (0, dynamicList.Count);
					cubematNames.Add (dynamicList [selectedIndex]);
					dynamicList.RemoveAt (selectedIndex);
				}
			}
		}
		int selctedIndex1= UnityEngine.Random.Range (0, cubematNames.Count);
		int colorIndex = cubematNames [selctedIndex1];
		cubematNames.Remove (colorIndex);

		return colorIndex;
	}


	// Use this for initialization
	void Start () {
		// Sets the first best-score threshold 20 above the stored best for the current mode.
		target = Best + 20;
		if (!StaticValues.isMusicMute) {
			bgmusicSound.Play ();

		}

		ADMb.ShoBannerAd ();
		destroyedCubePositions = new List<float>();
		// FillPositions must run before CreateGrideBoxes, because the grid reads columnXPositions
		// and the cubeWidth it computes.
		FillPositions ();
		CreateGrideBoxes ();


		coinsTextobj.text = "Coins : " + coins.ToString ();
		scoretextobj.text = "Score : " + score.ToString ();
		bestscoreobj.text =  "Best : " + Best.ToString ();
		lifeCount.text = StaticValues.LifeCount.ToString();

		// Spawn point takes its x and z from the first pooled cube, which requires a non-empty
		// pool, and its y from one cube width above the top of the view.
		startCubepos=boxesPool[0].transform.position;
		startCubepos.y = top.y+cubeWidth;
		isGameStarted = true;
		// Nonstop mode spawns cubes over time; the other mode fills every grid cell at once.
		if(StaticValues.isNonStopMode){
		StartCoroutine (CreateBoxesNonstopMode ());}
		else{
			CreateNormalBoxesAtStart();
		}
		StartCoroutine (MemoryCleanup ());

	}

	/// <summary>
	/// Hiding the live cubes returns them to boxesPool through OnDisable, and the non-stop spawner
	/// is restarted whatever mode is active.
	/// </summary>
	public  void RestartTheGame(){
		while (liveCubes.Count > 0) {
			GameObject tmp = liveCubes [0];
			liveCubes.RemoveAt (0);
			tmp.SetActive (false);
		}
		isGameOver=false;
		isGameStarted=true;
		gameOverScreen.SetActive(false);
		StartCoroutine (CreateBoxesNonstopMode ());
	}

	/// <summary>
	/// Clearing isGameStarted and setting isGameOver ends the nonstop spawner loop at its next
	/// check and stops click handling in Update.
	/// </summary>
	public void OnGameOver(){
		isGameOver = true;
		isGameStarted=false;
		gameOverScreen.SetActive(true);

	}

	/// <summary>
	/// count is the number of cubes cleared; the points come from Stats.CalculateScore. LastScore
	/// and Best are written to PlayerPrefs on every call.
	/// </summary>
	public void ScoreCalculation(int count){
		
		// The target check uses Best before it is overwritten. Example: Best 10 and target 30:
		// scores up to 31 only raise Best, and the next higher score sees Best 31 >= 30, moves
		// target to 51 and sends the score.
		score = score+(Stats.CalculateScore (count ));

		scoretextobj.text = "Score : " + score.ToString ();

		LastScore = score;
		if (score > Best) {
			if (!StaticValues.isNonStopMode) {
			if (Best >= target) {
				target = Best + 20;
				UpdateBestScore.SendScore (score);
				}
			}
				Best = score;
			bestscoreobj.text = "Best : " + Best.ToString (); 
		}

	}


	/// <summary>
	/// Refills cleared spots in random order, each cube one cubeWidth higher than the last, so
	/// three spots get cubes at top.y, top.y + w and top.y + 2w at the spots' x positions. The list
	/// passed in is emptied, and nothing spawns in nonstop mode.
	/// </summary>
	public IEnumerator CreateBoxesNormalMode(List<POSnINDEX> clearedSpots){
		if (!StaticValues.isNonStopMode) {

			float starty = top.y;
			int count = 0;
			while (clearedSpots.Count > 0) {
				int spotIndex = UnityEngine.Random.Range (0, clearedSpots.Count);


				POSnINDEX spot = clearedSpots [spotIndex];
				Vector3 ps = startCubepos;

				ps.y = starty + (count*cubeWidth);
				count++;
				ps.x = spot.xposition;
				clearedSpots.RemoveAt (spotIndex);

				// A pooled cube is picked at random; init3 gets the cleared spot's column index.
				GameObject cube = boxesPool [UnityEngine.Random.Range (0, boxesPool.Count)];
				if (!liveCubes.Contains (cube)) {
					liveCubes.Add (cube);
				}
				boxesPool.Remove (cube);
				cube.transform.position = ps;
				cube.GetComponent<BoxRandomColor> ().init3 (spot.xIndex);
				yield return new WaitForSeconds(0.01f);
			}
		}

	


	}
	public void CreateNormalBoxesAtStart(){

		// Fills every grid cell at start; cubes all spawn at startCubepos and init2 receives the
		// column, the row and the target cell centre.
		for (int i = 0; i < grideboxes1.Length; i++) {
		
			for (int j = 0; j < grideboxes1[i].Boundbox.Length; j++) {

				GameObject cube = boxesPool [UnityEngine.Random.Range (0, boxesPool.Count)];
				if (!liveCubes.Contains (cube)) {
					liveCubes.Add (cube);
				}
				boxesPool.Remove (cube);
				cube.transform.position = startCubepos;
				cube.GetComponent<BoxRandomColor> ().init2 (i, j, grideboxes1[i].Boundbox[j].center);
			}
		}
	
	}

	/// <summary>
	/// Repeats until the game ends or stops. gameType 1 drops whole rows followed by a
	/// boxCreationSpeed2 pause, and other types drop one cube per waitTime.
	/// </summary>
	IEnumerator CreateBoxesNonstopMode(){
			if (isGameStarted && !isGameOver) {
				
				while (isGameStarted && !isGameOver) {
					if (StaticValues.gameType == 1) {
						// The first draw refills an empty position bag, and the loop ends when init
						// has emptied it again, so each row drops one cube per column.
						do {
							GameObject cube = boxesPool [UnityEngine.Random.Range (0, boxesPool.Count)];
							if (!liveCubes.Contains (cube)) {
								liveCubes.Add (cube);
							}
							boxesPool.Remove (cube);
							cube.transform.position = startCubepos;
							cube.GetComponent<BoxRandomColor> ().init ();
							yield return new WaitForSeconds (0.035f);
						} while (xposListIndexes.Count > 0);
						yield return new WaitForSeconds (boxCreationSpeed2);


					} else {
						// Single-cube mode: init on the cube chooses its own placement.
						GameObject cube = boxesPool [UnityEngine.Random.Range (0, boxesPool.Count)];

							cube.transform.position = startCubepos;
						if (!liveCubes.Contains (cube)) {
							liveCubes.Add (cube);
						}
							boxesPool.Remove (cube);
						cube.GetComponent<BoxRandomColor> ().init ();
			
					
						yield return new WaitForSeconds(waitTime);
						if (waitTime >= 0.1f) {
							waitTime = waitTime - 0.001f;
						}
					}
				}

			}
	}




	/// <summary>
	/// Returns up to count inactive effect objects from the effects[indx] list. It returns an empty
	/// list when that list holds fewer than count objects, and fewer than count when not enough of
	/// them are inactive.
	/// </summary>
	public List<GameObject> instantEffects(int indx, int count){

		List<GameObject> retlist = new List<GameObject> ();
		if (effects [indx].effects.Count >= count) {
			for (int i = 0; i < effects[indx].effects.Count; i++) {
				if (!effects[indx].effects[i].activeSelf) {
					retlist.Add (effects[indx].effects[i]);
				}
				if(retlist.Count==count){
					break;
				}
			}
		}

		return retlist;
	}


	/// <summary>
	/// Walks down from the tapped cube by repeated 20-unit raycasts, moving each hit to layer 0 and
	/// recording its spot. Then it walks up from the tapped cube in the same way. Each batch goes
	/// to LineDetroyer separately. Example: 2 cubes below and 3 above score 3 + 3 = 6, and all 6
	/// spots are refilled.
	/// </summary>
	public void ClearVerticalLine(Collider sclickedCube){

		int totalScore=0;
		List<Collider>  destroyedCubes;
		destroyedCubes = new List<Collider>();
		destroyedCubes.Add (sclickedCube);

		Collider tmp = sclickedCube;
		List<POSnINDEX> clearedSpots = new List<POSnINDEX>();
		clearedSpots.Add (new POSnINDEX ().InitData (tmp.gameObject));
		while(sclickedCube!=null){

			Ray rr = new Ray (sclickedCube.transform.position, sclickedCube.transform.up*-1);
			RaycastHit hit;
			if (Physics.Raycast (rr, out hit, 20f, cubeHitLayer)) {
				hit.transform.gameObject.layer=0;
				destroyedCubes.Add (hit.collider);
				clearedSpots.Add (new POSnINDEX ().InitData (hit.collider.gameObject));
				sclickedCube = hit.collider;
			} else {
				sclickedCube = null;
			}
		}


		// The upward walk restarts from the tapped cube.
		sclickedCube = tmp;
		if (destroyedCubes.Count > 0) {
			totalScore=totalScore+destroyedCubes.Count;
			LineDetroyer.Init (destroyedCubes, this);

			// A fresh list keeps the handed-off downward batch apart from the upward batch.
			destroyedCubes = new List<Collider> ();
			if (!StaticValues.isSoundMute) {
				GameObject swash = Instantiate (lineClearSound);
				swash.SetActive (true);
				swash.GetComponent<AudioSource> ().Play ();
				Destroy (swash, swash.GetComponent<AudioSource> ().clip.length);
			}
		}

		while(sclickedCube!=null){

			Ray rr = new Ray (sclickedCube.transform.position, sclickedCube.transform.up);
			RaycastHit hit;
			if (Physics.Raycast (rr, out hit, 20f, cubeHitLayer)) {
				hit.transform.gameObject.layer=0;
				destroyedCubes.Add (hit.collider);
				clearedSpots.Add (new POSnINDEX ().InitData (hit.collider.gameObject));
				sclickedCube = hit.collider;
			} else {
				sclickedCube = null;
			}
		}
		if (destroyedCubes.Count > 0) {
			totalScore=totalScore+destroyedCubes.Count;
			if (!StaticValues.isSoundMute) {
				GameObject swash = Instantiate (lineClearSound);
				swash.SetActive (true);
				swash.GetComponent<AudioSource> ().Play ();
				Destroy (swash, swash.GetComponent<AudioSource> ().clip.length);
			}
			LineDetroyer.Init (destroyedCubes, this);
			destroyedCubes = new List<Collider> ();
		}
		// destroyedCubes started with the tapped bonus cube, so it is already counted.
		ScoreCalculation (totalScore );

		if (clearedSpots.Count > 0) {
			StartCoroutine (CreateBoxesNormalMode (clearedSpots));
		}
	}



	/// <summary>
	/// Collects the tapped cube and the chains below, above, right and left of it with the same
	/// raycast walk. All of them are then hidden, returned to boxesPool, reset to the spawn point
	/// and reparented under poolContainer, with no score, sound or refill.
	/// </summary>
	public void ClearVHLines(Collider sclickedCube){

		List<Collider>  destroyedCubes;
		destroyedCubes = new List<Collider>();
		destroyedCubes.Add (sclickedCube);
		Collider tmp = sclickedCube;
		while(sclickedCube!=null){

			Ray rr = new Ray (sclickedCube.transform.position, sclickedCube.transform.up*-1);
			RaycastHit hit;
			if (Physics.Raycast (rr, out hit, 20f, cubeHitLayer)) {
				hit.transform.gameObject.layer=0;
				destroyedCubes.Add (hit.collider);
				sclickedCube = hit.collider;
			} else {
				sclickedCube = null;
			}
		}


		sclickedCube = tmp;
		while(sclickedCube!=null){

			Ray rr = new Ray (sclickedCube.transform.position, sclickedCube.transform.up);
			RaycastHit hit;
			if (Physics.Raycast (rr, out hit, 20f, cubeHitLayer)) {
				hit.transform.gameObject.layer=0;
				destroyedCubes.Add (hit.collider);
				sclickedCube = hit.collider;
			} else {
				sclickedCube = null;
			}
		}

		sclickedCube = tmp;
		while(sclickedCube!=null){

			Ray rr = new Ray (sclickedCube.transform.position, sclickedCube.transform.right);
			RaycastHit hit;
			if (Physics.Raycast (rr, out hit, 20f, cubeHitLayer)) {
				hit.transform.gameObject.layer=0;
				destroyedCubes.Add (hit.collider);
				sclickedCube = hit.collider;
			} else {
				sclickedCube = null;
			}
		}

		sclickedCube = tmp;
		while(sclickedCube!=null){

			Ray rr = new Ray (sclickedCube.transform.position, sclickedCube.transform.right*-1);
			RaycastHit hit;
			if (Physics.Raycast (rr, out hit, 20f, cubeHitLayer)) {
				hit.transform.gameObject.layer=0;
				destroyedCubes.Add (hit.collider);
				sclickedCube = hit.collider;
			} else {
				sclickedCube = null;
			}
		}

		if (destroyedCubes.Count > 0) {


			for (int j = 0; j < destroyedCubes.Count; j++) {
				destroyedCubes [j].gameObject.SetActive (false);
				if (!boxesPool.Contains (destroyedCubes [j].gameObject)) {
					boxesPool.Add (destroyedCubes [j].gameObject);
				}
				destroyedCubes [j].transform.position = startCubepos;
				destroyedCubes [j].transform.SetParent (poolContainer);
			}
		}


	}

	/// <summary>
	/// Row version of ClearVerticalLine: it walks left, then right, from the tapped cube. Each side
	/// is scored by its cube count, the tapped cube counting with the left side, and every spot
	/// goes to the refill coroutine.
	/// </summary>
	public void ClearHorizontalLine(Collider sclickedCube){
		int totalScore=0;
		List<Collider>  destroyedCubes;
		destroyedCubes = new List<Collider>();
		destroyedCubes.Add (sclickedCube);
		Collider tmp = sclickedCube;
		List<POSnINDEX> clearedSpots = new List<POSnINDEX>();
		clearedSpots.Add (new POSnINDEX ().InitData (tmp.gameObject));
		while(sclickedCube!=null){

			Ray rr = new Ray (sclickedCube.transform.position, sclickedCube.transform.right*-1);
			RaycastHit hit;
			if (Physics.Raycast (rr, out hit, 20f, cubeHitLayer)) {
				hit.transform.gameObject.layer=0;
				destroyedCubes.Add (hit.collider);
				clearedSpots.Add (new POSnINDEX ().InitData (hit.collider.gameObject));
				sclickedCube = hit.collider;
			} else {
				sclickedCube = null;
			}
		}
		if (destroyedCubes.Count > 0) {
			totalScore=totalScore+destroyedCubes.Count;
			LineDetroyer.Init (destroyedCubes, this);

			destroyedCubes = new List<Collider> ();
			if (!StaticValues.isSoundMute) {
				GameObject swash = Instantiate (lineClearSound);
				swash.SetActive (true);
				swash.GetComponent<AudioSource> ().Play ();
				Destroy (swash, swash.GetComponent<AudioSource> ().clip.length);
			}
		}

		sclickedCube = tmp;
		while(sclickedCube!=null){

			Ray rr = new Ray (sclickedCube.transform.position, sclickedCube.transform.right);
			RaycastHit hit;
			if (Physics.Raycast (rr, out hit, 20f, cubeHitLayer)) {
				hit.transform.gameObject.layer=0;
				destroyedCubes.Add (hit.collider);
				clearedSpots.Add (new POSnINDEX ().InitData (hit.collider.gameObject));
				sclickedCube = hit.collider;
			} else {
				sclickedCube = null;
			}
		}

		if (destroyedCubes.Count > 0) {
			totalScore=totalScore+destroyedCubes.Count;
			if (!StaticValues.isSoundMute) {
				GameObject swash = Instantiate (lineClearSound);
				swash.SetActive (true);
				swash.GetComponent<AudioSource> ().Play ();
				Destroy (swash, swash.GetComponent<AudioSource> ().clip.length);
			}
			if (destroyedCubes.Contains (tmp)) {
				destroyedCubes.Remove (tmp);
			}
			LineDetroyer.Init (destroyedCubes, this);
		}
		ScoreCalculation (totalScore );

		if (clearedSpots.Count > 0) {
			StartCoroutine (CreateBoxesNormalMode (clearedSpots));
		}
	}

	/// <summary>
	/// Answer callback for the leave popup. Both branches restore Time.timeScale, which Update set
	/// to 0; yes loads another scene, and no resumes the music if it is not muted.
	/// </summary>
	public void OnGameLeave(bool yes){
		Debug.Log (yes);
		if (yes) {
			Time.timeScale = 1;
			isPaused = false;
			Application.LoadLevel ("CandyHome");
		} else {
			Time.timeScale = 1;
			isPaused = false;
			if (!StaticValues.isMusicMute) {
				bgmusicSound.UnPause();
			}
		}
	}

	/// <summary>
	/// Static, so the pause state is shared across instances and carries across scene loads.
	/// </summary>
	public static bool isPaused=false;
	// Update is called once per frame
	void Update () {
	
		// While paused, Escape cannot open a second popup, and clicks are ignored.
		if (isPaused) {
		
			return;
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(!isPaused){
				if (!StaticValues.isMusicMute) {
					bgmusicSound.Pause ();
				}
				isPaused = true;
				Time.timeScale = 0;
				POPUPs.ShowYesNoMessage ("Are you sure! you want to leave.", OnGameLeave);
			}
		}
		if (!isGameOver) {
			if (Input.GetMouseButtonDown (0)) {
				Ray ray = cam.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// Only colliders on cubeHitLayer within 1000 units are hit. The tag "box" marks
				// ordinary cubes and "lifebonus" marks bonus cubes.
				if (Physics.Raycast (ray,out hit, 1000, cubeHitLayer)) {
					if (hit.transform.CompareTag ("box")) {
						cubeBlaster.OnCubeClicked (hit.collider);
					}else if (hit.transform.CompareTag ("lifebonus")) {
						// Bonus type mapping: 0 clears a row, 3 a column, 1 all cubes of the same
						// name, and 2 a neighbourhood.
						int btype=hit.transform.GetComponent<BoxRandomColor> ().bonusItem.GetComponent<Bonus> ().BonusType;
						if (btype == 0) {
							ClearHorizontalLine (hit.collider);
						} else if (btype == 3) {
							ClearVerticalLine (hit.collider);
						} else if (btype == 1) {
							ApplyColoredBonus (hit.collider);
						} else if (btype == 2) {
							ApplyRangedBonus (hit.collider);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays the two ranged sounds 0.2 s apart in scaled time, then hides the bonus cube. When any
	/// cubes were caught, it scores their count plus one and hides each non-null cube, recording
	/// its spot for refill.
	/// </summary>
	IEnumerator RangedBonus(Collider cl, List<GameObject> colorsToDestroy){
		if (!StaticValues.isSoundMute) {
		rangedBonusSound.Play();
		}
		yield return new WaitForSeconds(0.2f);
		if (!StaticValues.isSoundMute) {
		rangedBonusSound2.Play();
		}
		yield return new WaitForSeconds(0.2f);
		List<POSnINDEX> clearedSpots = new List<POSnINDEX>();
		cl.gameObject.SetActive(false);

		if (colorsToDestroy.Count > 0) {
			ScoreCalculation (colorsToDestroy.Count + 1);
			for (int i = 0; i < colorsToDestroy.Count; i++) {
				if (colorsToDestroy [i] != null) {
					colorsToDestroy [i].SetActive (false);
					clearedSpots.Add (new POSnINDEX ().InitData (colorsToDestroy [i]));
				}
			}
		}
		if (clearedSpots.Count > 0) {
			StartCoroutine (CreateBoxesNormalMode (clearedSpots));
		}
	
	}
	/// <summary>
	/// The bonus cube's render bounds are scaled five times around its centre. With cubeWidth 1 and
	/// spacing 0.1 the box reaches 2.5 from the centre, and neighbour centres sit 1.1 and 2.2 away,
	/// so it covers a 5-by-5 block. Only active live cubes count.
	/// </summary>
	public void ApplyRangedBonus(Collider cl)
	{
		
		Bounds b = cl.GetComponent<Renderer> ().bounds;
		b.size = b.size * 5;
		List<Vector3> vtr = new List<Vector3> ();
		List<GameObject> ltobj = new List<GameObject> ();
		if (liveCubes.Count > 0) {
			for (int i = 0; i < liveCubes.Count; i++) {
				if (liveCubes [i].activeSelf && b.Contains (liveCubes[i].transform.position)) {
					vtr.Add (liveCubes [i].transform.position);
					ltobj.Add (liveCubes [i]);
				}
			}
		}

		// The cube's name must parse as an integer; it indexes splatEffects, and the splash is
		// destroyed after 1.5 seconds.
		int indx = int.Parse (cl.name);
		GameObject se = Instantiate (splatEffects [indx]);
		se.transform.position = cl.transform.position;
		se.gameObject.SetActive (true);
		Destroy (se, 1.5f);
		StartCoroutine (RangedBonus (cl, ltobj));
	}

	/// <summary>
	/// Matches by GameObject name, which is parsed as an integer index, so same-named active cubes
	/// at or below upperLimit are caught. Each gets a sound at random volume and an effect that
	/// MoveTo carries from the bonus to that cube. The score is matches plus one, for the bonus.
	/// </summary>
	public void ApplyColoredBonus(Collider cl)
	{
		int count=0;

		List<POSnINDEX> clearedSpots = new List<POSnINDEX>();
		int indx = int.Parse (cl.name);

		List<Vector3> vtr = new List<Vector3> ();
		List<GameObject> ltobj = new List<GameObject> ();
		if (liveCubes.Count > 0) {
			for (int i = 0; i < liveCubes.Count; i++) {
				if(liveCubes[i].activeSelf){
					if (liveCubes[i]!=cl.gameObject) {
						if (liveCubes [i].name == cl.gameObject.name) {
							if(liveCubes[i].transform.position.y<=upperLimit.position.y){
							vtr.Add (liveCubes [i].transform.position);
					
							ltobj.Add (liveCubes [i]);
							clearedSpots.Add (new POSnINDEX ().InitData (liveCubes [i]));
							}
						}
					}else if(liveCubes[i]==cl.gameObject){
						// The bonus cube's own spot is recorded, so it is refilled even when no
						// other cube matched.
						clearedSpots.Add (new POSnINDEX ().InitData (liveCubes [i]));
					}
				}
			}
		}


		if (ltobj.Count > 0) {
			count=count+ltobj.Count;
			for (int i = 0; i < ltobj.Count; i++) {
				
		
				if (!StaticValues.isSoundMute) {
					GameObject swash = Instantiate (swashsound);
					swash.SetActive (true);
					swash.GetComponent<AudioSource> ().Play ();
					swash.GetComponent<AudioSource> ().volume = UnityEngine.Random.Range (0.5f, 1);
					Destroy (swash, swash.GetComponent<AudioSource> ().clip.length);
				}
				GameObject ef = Instantiate (effects1 [indx]);
				ef.transform.position = cl.transform.position;
				ef.AddComponent<MoveTo> ().Init (vtr [i], 8.0F, ltobj [i]);
			}
		}
		// The bonus cube is hidden after the effects are launched from its position.
		cl.gameObject.SetActive (false);

		ScoreCalculation (count+1);
		if (clearedSpots.Count > 0) {
			StartCoroutine (CreateBoxesNormalMode (clearedSpots));
		}
	}


	/// <summary>
	/// Runs once from Start: it waits for the asset unload to finish, then one more second.
	/// </summary>
	IEnumerator MemoryCleanup()
	{
		yield return Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(1);
	}

	/// <summary>
	/// Stored coin total, 0 when the key is absent; each set saves PlayerPrefs immediately.
	/// </summary>
	public static int TOTALCOINS{
		get{
			if (PlayerPrefs.HasKey ("COINS")) {
				return PlayerPrefs.GetInt ("COINS");
			} else {
				return 0;
			}
		}
		set{
			PlayerPrefs.SetInt ("COINS", value);
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// Computed once, while the list is empty. Example: a view 10 wide, 9 columns and spacing 0.1
	/// give cubeWidth (10 - 0.8) / 9 ≈ 1.022. Column x is left.x + 0.511 + x * 1.122, so the last
	/// column's centre sits about 0.511 inside the right edge.
	/// </summary>
	public void FillPositions(){
		if (columnXPositions == null) {
			columnXPositions = new List<float> ();
		}
		if (columnXPositions.Count == 0) {
		
			float wid = Vector3.Distance (left, right);
		
			cubeWidth=(wid-(spaceing*(colsNumber-1)))/colsNumber;
			for (int x = 0; x < colsNumber; x++) {
				float xpos = (left.x + (0.5f * cubeWidth) + (x * spaceing) + (x * cubeWidth));
				columnXPositions.Add (xpos);
			}
		}
	}

	/// <summary>
	/// The difficulty flag picks between two separate keys, and a missing key reads as 0.
	/// </summary>
	public static int GetBest(bool ishard){
		string key = "best" + (ishard?"hard":"easy");


		if (PlayerPrefs.HasKey (key)) {
			return PlayerPrefs.GetInt (key);
		} else {
			return 0;
		}
	}

	public static int GetLastScore(bool ishard){
		string key = "LastScore" + (ishard?"hard":"easy");


		if (PlayerPrefs.HasKey (key)) {
			return PlayerPrefs.GetInt (key);
		} else {
			return 0;
		}
	}
	/// <summary>
	/// Keyed by the current mode: nonstop uses the "hard" key and the other mode the "easy" key.
	/// </summary>
	public static int LastScore{
		get{
			string key = "LastScore" + (StaticValues.isNonStopMode?"hard":"easy");
			if (PlayerPrefs.HasKey (key)) {
				return PlayerPrefs.GetInt (key);
			} else {
				return 0;
			}
		}
		set{
			string key = "LastScore" + (StaticValues.isNonStopMode?"hard":"easy");
			PlayerPrefs.SetInt (key, value);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Same per-mode keying as LastScore; setting it saves PlayerPrefs immediately.
	/// </summary>
	public static int Best{
		get{
			string key = "best" + (StaticValues.isNonStopMode?"hard":"easy");
			if (PlayerPrefs.HasKey (key)) {
				return PlayerPrefs.GetInt (key);
			} else {
				return 0;
			}
		}
		set{
			string key = "best" + (StaticValues.isNonStopMode?"hard":"easy");
			PlayerPrefs.SetInt (key, value);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Each access projects a viewport point through cam at depth gridDistance, so the values
	/// follow camera changes. left and right are at mid-height.
	/// </summary>
	public Vector3 left   => cam.ViewportToWorldPoint (new Vector3 (0f, 0.5f, gridDistance));
	public Vector3 right  => cam.ViewportToWorldPoint (new Vector3 (1f, 0.5f, gridDistance));
	public Vector3 top    => cam.ViewportToWorldPoint (new Vector3 (0.5f, 1f, gridDistance));
	public Vector3 bottom => cam.ViewportToWorldPoint (new Vector3 (0.5f, 0f, gridDistance));

	public Vector3 topLeft     => cam.ViewportToWorldPoint (new Vector3 (0f, 1f, gridDistance));
	public Vector3 topRight    => cam.ViewportToWorldPoint (new Vector3 (1f, 1f, gridDistance));
	public Vector3 bottomLeft  => cam.ViewportToWorldPoint (new Vector3 (0f, 0f, gridDistance));
	public Vector3 bottomRight => cam.ViewportToWorldPoint (new Vector3 (1f, 0f, gridDistance));

}
