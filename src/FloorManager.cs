using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * This class is attached to the floor manager auto generated at the start.
 * This is the main class handling the creating of floors, door handling and score/lives/controls
 */
public class FloorManager : MonoBehaviour
{
	// Floor objects to be created
	public GameObject[] floorObjects;
	
	// Score constraints to create a difficulty curve, difficulty increases with each Door constraint
	public int Doors2Constraint;
	public int Doors3Constraint;
	public int Doors4Constraint;
	public int Doors5Constraint;
    /// <summary>
    /// Used both as the floor count made at start and as the jump size of the X-floor doors.
    /// </summary>
    public int X_Floors;
    private int lastBonusFloor;

	// Floor distance as a property to create a perfact balance between the movement of camera and the player
	public  float floorDistance = 10;
	//Volume of the game audio
    public float musicVolume = 0.75f;

	// Time for camera animation
	public float camAnimSpeed = 0.75f;
	//Camera on the monster door should stay longer than normal doors
	public float monsterCamStayMultiplier = 2;
    
    /// <summary>
    /// A life is given each time a new best floor is a multiple of this. With 5 this happens on
    /// floors 5, 10 and 15.
    /// </summary>
    public int bonusFloorNumber = 5;

	//List of floors
	public List<GameObject> floors;
	
	//Player reference
	public GameObject player;
	
	//Main camera reference 
	public GameObject cam;
    	
    //Particle effect of sanding on ground hit
	public ParticleSystem sandParticles;
    internal bool inputEnabled = true;

	//Strength of Camera Shake and how long to shake the camera for
	public float shakeConstraint = 0.25f;
	public float shakeTime = 0.5f;

	//Score delegate for UI to use
	public delegate void CurrentFloorModified(int floor);

	//Lives delegate for UI to use
	public delegate void LivesModified(int lives, int meterCnt);

    //Door delegate to stop continuous door clicking by the user
    public delegate void DoorClicked ();
	
	//Events for each delegate
	public static event CurrentFloorModified currentFloorModified;
	public static event LivesModified livesModified;
    public static event DoorClicked doorClicked;

    //Event to check whether movement is completed or not.
    public delegate void MovementComplete();
    public static event MovementComplete movementComplete;

    public delegate void GameOverEvent();
    public static event GameOverEvent gameOverEvent;

    public delegate void GameCompleteEvent();
    public static event GameCompleteEvent gameCompleteEvent;

    public delegate void AdsEvent();
    public static event AdsEvent adsEvent;

	//Property and fields for Current Score
	private int meterCnt;
	private int lives;
	/// <summary>
	/// The setter always raises livesModified with the current meter, so setting Lives to itself
	/// refreshes the UI.
	/// </summary>
	public int Lives
	{
		get{return lives;}
		set{ 
			lives = value; 
			if(livesModified != null)
				livesModified (lives, meterCnt);
		}
	}

	private int currentFloor;
	public int CurrentFloor
	{
		get{ return currentFloor; }
		set{ currentFloor = value;
			if (currentFloorModified != null)
				currentFloorModified (currentFloor);
		}
	}

	internal int score;
	internal bool isGameOver;
    internal bool isShowAds;
	
	private GameObject spawnFloor;
    private Door currentDoor;
    private int difference;
    private bool isCamIn;
    private bool playParticles;
    
	//Singleton reference to this class.
	//Alternative could be GetComponent() call on other objects to get this class object
	public static FloorManager instance;
    /// <summary>
    /// Lowest floor that may hold the next monster door. Written by FloorInfo and reset in Awake.
    /// </summary>
    public static int GO_DoorRandom;

	/*
	 * This function defines the first task when the state of this object is changed to Awake
	 * Object initialization, setting of references, additional components or getting other referencs is set here 
	 */
	void Awake ()
    {
		//Setting up singleton reference to this class.
		instance = this;
        GO_DoorRandom = 0;
        AudioListener.volume = musicVolume;
    }

	void OnEnable()
	{
		Door.OnDoorOpenComplete += ProcessDoor;
	}

	void OnDisable()
	{
		Door.OnDoorOpenComplete -= ProcessDoor;
	}

	/*
	 * This function defines the first task when the state of the object is changed to Start
	 * Objects are created before the start of the game randomly  
	 */
	void Start ()
    {
		//Setting lives=1 will call the livesModified event to trigger
		//This method is used instead on live = 1 at each +1 to update the UI indirectly instead of directly
        meterCnt = 3;
		Lives = 1;
		//Creating floors in Editor before the game starts
		for (int i = 0; i < floors.Count; i++) {
			// Floors placed in the editor are numbered by list order, so the list must run from
			// the ground floor upwards.
			floors [i].GetComponent<FloorInfo> ().floorNumber = i;
            floors [i].GetComponent<FloorInfo> ().SetDoorType ();
		}

		//Creating floors through code that extend dynamically from the current floor with 1 floor top padding
		for (int i = 0; i < X_Floors; i++) {
			CreateFloor ();
		}
	}


/*
 * This function defines the game task in each frame state
 * Mobile touch checking call is made
 */
	void Update ()
    {
		if(Input.touchCount > 0)
		{
            // Only a new touch starts a move. inputEnabled stays false from the door tap until
            // MoveComplete.
            if(Input.GetTouch(0).phase == TouchPhase.Began && inputEnabled && !isGameOver)
            {
                checkTouch(Input.GetTouch(0).position);
			}
		}
	}

	/*
	 * This function is responsible for creating a floor object and timely instantiating it on the screen.
	 * This game employs auto spawning on floor to create a realtime scene builder
	 * The floor prefab is chosen by the current floor and the door constraints.
	 */
	void CreateFloor ()
    {
		//Dynamic Floor number as per difficulty curve
        if (CurrentFloor >= Doors5Constraint - 1)
        {
            spawnFloor = floorObjects[Random.Range(0, floorObjects.Length)];
        }
        else if (CurrentFloor >= Doors4Constraint - 1)
        {
            spawnFloor = floorObjects[3];
        }
        else if (CurrentFloor >= Doors3Constraint - 1)
        {
            spawnFloor = floorObjects[2];
        }
        else if (CurrentFloor >= Doors2Constraint - 1)
        {
            spawnFloor = floorObjects[1];
        }		
        else
        {
            spawnFloor = floorObjects[0];
        }
		//Spawning floor on the specificed co-ordinates variable based on the final number of floors and floor
		//gap set via editor
		int floorNum = floors.Count;
		//Floors are placed at an offset while loading from the Floor Manager
		Vector3 spawnPoint = new Vector3 (0, floorNum * floorDistance, -1.5f);
		GameObject newFloor = Instantiate (spawnFloor, spawnPoint, Quaternion.identity) as GameObject;
		floors.Add (newFloor);
		newFloor.GetComponent<FloorInfo> ().floorNumber = floors.Count - 1;
        newFloor.GetComponent<FloorInfo>().SetDoorType();
	}
	
	/*
	 * This function checks whether the user has selected the door or not. Using ray casting method
	 * With 30 as a ray length.
	 * Number 30 is a random arbitrary number, not decided by any calculation.
	 * Camera moves to the door's location after a success hit is detected.
	 */
	void checkTouch (Vector3 pos)
    {
		Debug.Log ("In check touch");
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(pos);

        // The ray is 30 units long, so doors beyond that distance from the camera cannot be
        // tapped.
        if (Physics.Raycast(ray, out hit, 30))
        {
            Door door = hit.transform.GetComponent<Door>();

            // Taps on doors of any floor other than the current one are ignored.
            if (door.transform.root.GetComponent<FloorInfo>().floorNumber == CurrentFloor)
            {
                if (doorClicked != null)
                    doorClicked();

                inputEnabled = false;
                currentDoor = door;
                currentDoor.OpenDoor();
                iTween.MoveTo(cam,
                              iTween.Hash
                              (
                                  "position", new Vector3(
                                                      currentDoor.transform.position.x - 1.5f,
                                                      CurrentFloor * floorDistance - 0.5f,
                                                      -1f),
                                  "time", camAnimSpeed,
                                  "EaseType", "easeInSine"
                              )
                          );
                isCamIn = true;
            }
        }
	}


    /*
     * This function applies door opened events to the method types:
     * UP,DOWN, X_UP, X_DOWN,GROUND
     */
    public void ProcessDoor(DoorType doorType)
    {
        StartCoroutine("DoorSwitch", doorType);
    }

    /*
     * This function shows the door info, closes the door, moves the camera back
     * and then applies the effect of the opened door.
     */
    IEnumerator DoorSwitch(DoorType doorType)
    {
        // The door info is shown at three quarters of the camera move time, after the door has
        // finished opening.
        yield return new WaitForSeconds(camAnimSpeed - camAnimSpeed * 0.25f);

        GUIScript.Instance.doorType = doorType.ToString();
        GUIScript.Instance.showDoorInfo = true;
        // Monster and dead-end doors keep the camera in front of the door longer by
        // monsterCamStayMultiplier.
        yield return new WaitForSeconds((camAnimSpeed - camAnimSpeed*0.25f) * (doorType == DoorType.GAME_OVER || doorType == DoorType.DEAD_END ? monsterCamStayMultiplier : 1.0f));
        GUIScript.Instance.showDoorInfo = false;

        currentDoor.CloseDoor();
        iTween.MoveTo(cam,
                      iTween.Hash
                      (
                          "position", new Vector3(0,
                                              CurrentFloor * floorDistance,
                                              -10f),
                          "time", camAnimSpeed,
                          "EaseType", "easeOutSine"
                      )
                 );

        // The door effect runs only after the camera is back, so the floor move does not overlap
        // the zoom out.
        yield return new WaitForSeconds(camAnimSpeed);
        isCamIn = false;

        switch (doorType)
        {
            case DoorType.MOVE_UP: MoveUp(); break;
            case DoorType.MOVE_DOWN: MoveDown(); break;
            case DoorType.DEAD_END: DeadEnd(); break;
            case DoorType.DROP_TO_GROUND: DropToGround(); break;
            case DoorType.DROP_X_FLOORS: DropXFloors(); break;
            case DoorType.MOVE_UP_X_FLOORS: MoveUpXFloors(); break;
            case DoorType.GAME_OVER: 
                isShowAds = true;
                // With more than one life, a monster only drains the meter and the player stays on
                // the same floor.
                if (lives > 1)
                {
                    meterCnt--;
                    if (meterCnt == 0)
                    {
                        lives--;
                        if (lives == 0)
                            isGameOver = true;
                        meterCnt = 3;
                    }
                    MoveComplete();
                }
                else
                    GameOver(); 
                break;
        }
    }

    /*
     * This function gives the player an extra floor up (does NOT cover any constraint or balancing issues)
     */
    void MoveUp()
    {
        CurrentFloor++;
        // Reaching floor 100 ends the game. No floor is added and no move starts, so MoveComplete
        // does not run here.
        if (CurrentFloor >= 100)
        {
            Debug.Log("Floor > 100");
            if (gameCompleteEvent != null)
                gameCompleteEvent();
        }
        else
        {
            // Sets the tween length to one camAnimSpeed and the fall sound to a single step.
            difference = 1;
            if (score < CurrentFloor)
            {
                score = CurrentFloor;
                Debug.Log("Current Score: "+score + " Current Floor: "+CurrentFloor);
                if (score % bonusFloorNumber == 0)
                {
                    Lives++;
                }
            }
            MoveToFloor(CurrentFloor);

            /*
			 * Floors + Current floor should always be one floor ahead of the current floor with a padding of X Floors
			 */
            while (floors.Count < CurrentFloor + 3)
            {
                CreateFloor();
            }
        }
    }
    /*
     * This function brings the player down 1 floor 
     */
    void MoveDown()
    {
        difference = 1;
        if (CurrentFloor > 0)
        {
            // Going down from floor 1 counts as falling to the ground.
            if (CurrentFloor == 1)
            {
                GameOver();
            }
            else
            {
                CurrentFloor--;
                Debug.Log("Current Score: " + score + " Current Floor: " + CurrentFloor);
                MoveToFloor(CurrentFloor);
            }
        }
        else
        {
            MoveComplete();
        }
    }
    /*
     * This function keeps the player on the current floor
     */
    void DeadEnd()
    {
        MoveComplete();
    }

    void DropToGround()
    {
        GameOver();
    }


    /*
     * This function drops the player X floors down, or to the ground if there are not enough floors below.
     */
    void DropXFloors()
    {
        // The tween and falling sound both scale with X_Floors.
        difference = X_Floors;
        if (CurrentFloor > 0)
        {
            // A drop that would reach floor 0 or lower counts as a fall to the ground.
            if (CurrentFloor <= X_Floors)
            {
                GameOver();
            }
            else if (CurrentFloor > X_Floors)
            {
                StartCoroutine("MoveDownPlaySound");
                CurrentFloor -= X_Floors;
                Debug.Log("Current Score: " + score + " Current Floor: " + CurrentFloor);
                MoveToFloor(CurrentFloor);
            }
        }
        else
        {
            MoveComplete();
        }
    }
    /*
     * This function moves the player up by X floors and gives the bonus lives of the passed floors.
     */

    void MoveUpXFloors()
    {
        difference = X_Floors;
        CurrentFloor += X_Floors;
        if (CurrentFloor >= 100)
        {
            Debug.Log("Floor > 100");
            if (gameCompleteEvent != null)
                gameCompleteEvent();
        }
        else
        {
            if (score < CurrentFloor)
            {
                Debug.Log("Current Score: " + score + " Current Floor: " + CurrentFloor);
                // Each floor passed is checked for a bonus, so a jump over a multiple of
                // bonusFloorNumber still gives its life. From score 3 with X_Floors 3, floor 5
                // gives one.
                for (int i = 1; i <= CurrentFloor - score; i++)
                {
                    Debug.Log("Checking for score: " + (score + i));
                    if ((score + i) % bonusFloorNumber == 0)
                    {
                        Lives++;
                    }
                }
                score = CurrentFloor;
            }
            MoveToFloor(CurrentFloor);
            /*
			 * Floors + Current floor should always be one floor ahead of the current floor with a padding of X Floors
			 */
            while (floors.Count < CurrentFloor + 3)
            {
                CreateFloor();
            }
        }
    }


    /*
     * This function is responsible for player to death and restarting the game.
     */
    void GameOver()
    {        
        // The fall lasts one camAnimSpeed for each floor down to the ground, and the sound plays
        // once for each floor.
        difference = CurrentFloor;
        StartCoroutine("MoveDownPlaySound");
        meterCnt--;
        isShowAds = true;
        if (meterCnt == 0)
        {
            lives--;
            meterCnt = 3;
            if (lives == 0)
            {
                isGameOver = true;
                // The best score is saved only when the last life is lost.
                if (score > PlayerPrefs.GetInt("Best"))
                    PlayerPrefs.SetInt("Best", score);

            }
        }
        if (CurrentFloor > 0) 
        {
            CurrentFloor = 0;
            MoveToFloor(CurrentFloor);
            // The sand effect and camera shake wait for MoveComplete, so they play as the player
            // lands.
            playParticles = true;
        } 
        else
        {
            MoveComplete();
        }

    }

    void MoveToFloor(int floor)
    {
        iTween.MoveTo(player, iTween.Hash
            (
                "y", floor * floorDistance, 
                "time", camAnimSpeed * difference, 
                "EaseType", "easeInSine",
                "oncomplete", "MoveComplete",
                "oncompletetarget", gameObject
            ));
        iTween.MoveTo(cam, iTween.Hash
            (
                "position", new Vector3(0, floor * floorDistance, -10f), 
                "time", camAnimSpeed * difference, 
                "EaseType", "easeInSine"
            ));
    }

    /*
     * This function plays the move down sound once for each passed floor while falling.
     */
    IEnumerator MoveDownPlaySound()
    {
        SoundManager.Instance.doorTypeSound.clip = SoundManager.Instance.moveDown;
        // The sound plays on floors 2 up to difference, each camAnimSpeed apart, so a single-floor
        // move plays none.
        int i = 1;
        while (i < difference)
        {
            float rate = 0;
            while (rate < camAnimSpeed)
            {
                rate += Time.deltaTime;
                yield return 0;
            }
            SoundManager.Instance.PlaySound(SoundManager.Instance.doorTypeSound);
            i++;
        }
    }

    /**
     * This function is called when the movement is over and enables touch input again.
     * Other Victory effects can be added after the movement is over.
     */
    void MoveComplete()
    {
        inputEnabled = true;
        Debug.Log ("Move Complete");
		// Raises livesModified again so the UI shows the meter changes made while moving.
		Lives = lives;
        
        if(movementComplete != null)
            movementComplete();

        if (playParticles)
        {
            playParticles = false;
            sandParticles.Play();
            StartCoroutine("ShakeCamera");
        }

        if (isGameOver)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.gameOver);
            GUIScript.Instance.GameOver();
            if (gameOverEvent != null)
                gameOverEvent();
        }

        if (isShowAds)
        {
            isShowAds = false;
            if (adsEvent != null)
                adsEvent();
        }
        

    }

    IEnumerator ShakeCamera()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.cameraShake);
        float counter = 0;
        // The shake is measured from the position at its start, and the camera goes back to it at
        // the end.
        Vector3 camPos = cam.transform.position;

        while (counter < shakeTime)
        {
            counter += Time.deltaTime;

            cam.transform.position =
            new Vector3(camPos.x +
            Random.Range(-shakeConstraint, shakeConstraint),
            camPos.y + Random.Range(-shakeConstraint, shakeConstraint),
            camPos.z + Random.Range(-1, 1.01f));

            yield return 0;
        }

        cam.transform.position = camPos;
    }


	void CloseAllDoors ()
	{
		foreach (GameObject floor in floors) {
			floor.GetComponent<FloorInfo> ().CloseDoors ();
		}
	}

	void ResetAllDoors ()
	{
		foreach (GameObject floor in floors) {
			floor.GetComponent<FloorInfo> ().ResetDoors ();
		}
	}

	/*
	 * This function is to be used by the UI restart button (NOT restart the game)
	 */
	public void Reset ()
	{
        score = 0;
        Lives = 1;
        meterCnt = 3;
        // Running coroutines are stopped first so a door effect cannot move the player after the
        // reset.
        StopCoroutine("DoorSwitch");
        StopCoroutine("ShakeCamera");
		if (CurrentFloor > 0) {
			CurrentFloor = 0;
			MoveToFloor (CurrentFloor);
		}
		else if (isCamIn)
        {
            isCamIn = false;
            GUIScript.Instance.showDoorInfo = false;
            iTween.MoveTo(cam,
                          iTween.Hash
                          (
                              "position", new Vector3(0,
                                                  CurrentFloor * floorDistance,
                                                  -10f),
                              "time", camAnimSpeed,
                              "EaseType", "easeOutSine"
                          )
                     );
        }

		ResetAllDoors ();
		if (isGameOver) {
			isGameOver = false;
			playParticles = false;
        }	


        MoveComplete();
    }

	/*
	 * This function resets the player to the starting-ish position but does not resets the floor
	 */
	public void Retry ()
	{
        score = 0;
		Lives = 1;
        meterCnt = 3;
        StopCoroutine ("DoorSwitch");
        StopCoroutine ("ShakeCamera");

		if (CurrentFloor > 0) {
			CurrentFloor = 0;
			MoveToFloor (CurrentFloor);
		}
		else if (isCamIn)
        {
            isCamIn = false;
            GUIScript.Instance.showDoorInfo = false;
            iTween.MoveTo(cam,
                          iTween.Hash
                          (
                              "position", new Vector3(0,
                                                  CurrentFloor * floorDistance,
                                                  -10f),
                              "time", camAnimSpeed,
                              "EaseType", "easeOutSine"
                          )
                     );
        }
		CloseAllDoors ();
		if (isGameOver) {
			isGameOver = false;
			playParticles = false;
		}	
        
        MoveComplete();
    }
}
