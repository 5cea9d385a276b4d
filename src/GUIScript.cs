using UnityEngine;

/// <summary>
/// The most recently awakened instance overwrites Instance; nothing here clears it afterwards.
/// </summary>
public class GUIScript : MonoBehaviour {

	public static GUIScript Instance;
	public GUISkin skin;
	
	internal string doorType;
	internal bool showDoorInfo;
	
	private float originalWidth = 480f; // define here the original resolution
    private float originalHeight = 320f; // you can modify these values
    private Vector3 scale;
   
    private bool showGameOver;


    void Awake () {
		Instance = this;
    }
   	
   	public void GameOver()
   	{
   		showGameOver = true;
   	}
}
