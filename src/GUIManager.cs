using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public delegate void ShowAds(bool doShow);
    public static event ShowAds showAds;

    public GameObject PlayScreen;
    public GameObject GamePlayScreen;
    public GameObject OptionScreen;
    public GameObject GameOverScreen;
    public GameObject GameCompleteScreen;

    public GameObject[] LifeMeterSprites;

    public UILabel Score;
    public UILabel BestScore;
    public UILabel CurrentFloor;
    public UILabel DoorInfo;
    public UILabel LivesText;
    public UILabel[] FloorMovementText;
    public UISprite[] FloorMovementSprite;

    public string android_RateUrl;
    public string iOS_RateUrl;

    public GameObject restoreButton;

    private GameObject previousScreen;
    private int currentFloor;

    void OnEnable()
    {
        FloorManager.currentFloorModified += FloorModified;
        FloorManager.livesModified += LivesModified;
        FloorManager.gameOverEvent += OnGameOver;
        FloorManager.gameCompleteEvent += OnGameComplete;

        FloorManager.movementComplete += MovementComplete;

        FloorManager.doorClicked += OnDoorClicked;

        InApp.hideAds += OnOptions;
        InApp.livesPurchased += OnRetry;

        Door.OnDoorOpenComplete += OnDoorOpenComplete;
    }

    void OnDisable()
    {
        FloorManager.currentFloorModified -= FloorModified;
        FloorManager.livesModified -= LivesModified;
        FloorManager.gameOverEvent -= OnGameOver;
        FloorManager.gameCompleteEvent -= OnGameComplete;

        FloorManager.movementComplete -= MovementComplete;

        FloorManager.doorClicked -= OnDoorClicked;

        InApp.hideAds -= OnOptions;
        InApp.livesPurchased -= OnRetry;

        Door.OnDoorOpenComplete -= OnDoorOpenComplete;
    }

    void Start()
    {
        PlayScreen.SetActive(false);
        GamePlayScreen.SetActive(false);
        OptionScreen.SetActive(false);
        GameOverScreen.SetActive(false);
        GameCompleteScreen.SetActive(false);

        foreach (UILabel uil in FloorMovementText)
        {
            uil.color = Color.red;
            uil.text = "0";
        }
        ShowScreen(PlayScreen);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (OptionScreen.activeSelf)
            {
                ShowScreen(PlayScreen);
            }
            else if (GamePlayScreen.activeSelf)
            {
                OnRetry();
            }
            else if (PlayScreen.activeSelf || GameOverScreen.activeSelf)
            {
                Application.Quit();
            }
        }
    }

    void FloorModified(int floor)
    {
        int diffFloor = floor - currentFloor;
        if (diffFloor > 0)
        {
            foreach (UILabel uil in FloorMovementText)
            {
                uil.color = Color.green;
                uil.text = diffFloor + string.Empty;
            }
            foreach (UISprite spr in FloorMovementSprite)
            {
                spr.spriteName = "ARROW_UP";
            }
        }
        else
        {
            foreach (UILabel uil in FloorMovementText)
            {
                uil.color = Color.red;
                uil.text = Mathf.Abs(diffFloor) + string.Empty;
            }
            foreach (UISprite spr in FloorMovementSprite)
            {
                spr.spriteName = "ARROW_DOWN";
            }
        }

        currentFloor = floor;
        CurrentFloor.text = currentFloor + string.Empty;
    }

    private void LivesModified(int lives, int meterCnt)
    {
        if (lives > 1)
        {
            LivesText.color = Color.green;
        }
        else
        {
            LivesText.color = Color.red;
        }

        LivesText.text = lives + string.Empty;

        SetLives(meterCnt);
    }

    void SetLives(int num)
    {
		for(int i = 0; i < LifeMeterSprites.Length; i++)
		{
            if(i < num)
            {
                LifeMeterSprites[i].SetActive(true);
            }
            else
            {
                LifeMeterSprites[i].SetActive(false);
            }
		}
    }

    private void OnDoorClicked()
    {
        if(PlayScreen.activeSelf)
        {
            ShowScreen(GamePlayScreen);
        }
        else if(OptionScreen.activeSelf)
        {
            ShowScreen(GamePlayScreen);
        }
    }

    void OnDoorOpenComplete(DoorType doorType)
    {
        switch (doorType)
        {
            case DoorType.MOVE_UP:
                DoorInfo.text = "MOVE UP";
                break;
            case DoorType.MOVE_DOWN:
                DoorInfo.text = "MOVE DOWN";
                break;
            case DoorType.DEAD_END:
                DoorInfo.text = "DEAD END";
                break;
            case DoorType.DROP_TO_GROUND:
                DoorInfo.text = "DROP TO GROUND";
                break;
            case DoorType.DROP_X_FLOORS:
                DoorInfo.text = "DROP DOWN " + FloorManager.instance.X_Floors + " FLOORS";
                break;
            case DoorType.MOVE_UP_X_FLOORS:
                DoorInfo.text = "MOVE UP " + FloorManager.instance.X_Floors + " FLOORS";
                break;
            case DoorType.GAME_OVER:
                DoorInfo.text = "GAME OVER";
                break;
        }
        DoorInfo.gameObject.SetActive(true);
    }

    void MovementComplete()
    {
        DoorInfo.gameObject.SetActive(false);
    }

    void ShowScreen(GameObject screen)
    {

        Debug.Log("In show screen for: " + screen.name);

        if (previousScreen != null && previousScreen != screen)
        {
            previousScreen.SetActive(false);
        }

        screen.SetActive(true);
        previousScreen = screen;
    }

    void HideScreen()
    {
        previousScreen.SetActive(false);
    }

    void OnOptions()
    {
        restoreButton.SetActive(PlayerPrefs.GetInt("HideAds") == 0);
        ShowScreen(OptionScreen);
    }

    void OnGameOver()
    {
        Score.text = FloorManager.instance.score + string.Empty;
        BestScore.text = PlayerPrefs.GetInt("Best") + string.Empty;

        ShowScreen(GameOverScreen);
    }

    void OnGameComplete()
    {
        Debug.Log("In OnGameComplete");
        Score.text = FloorManager.instance.score + string.Empty;

        BestScore.text = PlayerPrefs.GetInt("Best") + string.Empty;

        ShowScreen(GameCompleteScreen);
    }

    void OnReset()
    {
        foreach (UILabel uil in FloorMovementText)
        {
            uil.color = Color.red;
            uil.text = "0";
        }
        FloorManager.instance.Reset();
        ShowScreen(PlayScreen);
    }

    void OnRetry()
    {
        foreach (UILabel uil in FloorMovementText)
        {
            uil.color = Color.red;
            uil.text = "0";
        }
        FloorManager.instance.Retry();
        ShowScreen(GamePlayScreen);
    }

    void OnRate()
    {
#if UNITY_IOS
        Application.OpenURL(iOS_RateUrl);
#else
        Application.OpenURL(android_RateUrl);
#endif
    }
}
