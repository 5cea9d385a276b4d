/*
 * Plays background music at start and door sounds in response to static Door events: an open or
 * close clip on one shared source, then a clip chosen by door type once an opening completes. Also
 * declares DoorType, whose values both this switch and GUIManager's door text switch cover case by
 * case.
 */
using UnityEngine;

public enum DoorType { MOVE_UP, MOVE_DOWN, DEAD_END, DROP_TO_GROUND, DROP_X_FLOORS, MOVE_UP_X_FLOORS, GAME_OVER };

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource bgMusic;
    public AudioSource doorOpenClose;
    public AudioSource gameOver;
    public AudioSource doorTypeSound;
    public AudioSource cameraShake;

    public AudioClip doorOpen;
    public AudioClip doorClose;
    public AudioClip moveUp;
    public AudioClip moveDown;
    public AudioClip moveXFloors;
    public AudioClip dropXFloors;
    public AudioClip deadEnd;
    public AudioClip dropToGround;

    private void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Subscriptions are paired with removals in OnDisable so a disabled or destroyed manager
        // stops receiving Door events.
        Door.OnDoorOpen += OnOpenDoor;
        Door.OnDoorClose += OnCloseDoor;
        Door.OnDoorOpenComplete += OnOpenDoorComplete;
    }

    void OnDisable()
    {
        Door.OnDoorOpen -= OnOpenDoor;
        Door.OnDoorClose -= OnCloseDoor;
        Door.OnDoorOpenComplete -= OnOpenDoorComplete;
    }

    // Use this for initialization
    void Start()
    {
        PlayMusic(bgMusic);
    }

    public void PlayMusic(AudioSource music)
    {
        music.Play();
    }

    public void PlaySound(AudioSource sound)
    {
        sound.Play();
    }

    void OnOpenDoor(DoorType dType, Vector3 pos)
    {
        // Open and close share doorOpenClose, so a new clip replaces whatever that source was
        // playing; the event's door type and position are not used.
        doorOpenClose.clip = doorOpen;
        PlaySound(doorOpenClose);
    }

    void OnOpenDoorComplete(DoorType doorType)
    {
        // No default case: a value outside these leaves the previous clip in place, which then
        // replays.
        switch(doorType)
        {
            case DoorType.MOVE_UP:
                doorTypeSound.clip = moveUp;
                break;
            case DoorType.MOVE_DOWN:
                doorTypeSound.clip = moveDown;
                break;
            case DoorType.DEAD_END:
                doorTypeSound.clip = deadEnd;
                break;
            case DoorType.DROP_TO_GROUND:
                doorTypeSound.clip = dropToGround;
                break;
            case DoorType.DROP_X_FLOORS:
                doorTypeSound.clip = dropXFloors;
                break;
            case DoorType.MOVE_UP_X_FLOORS:
                doorTypeSound.clip = moveXFloors;
                break;
            case DoorType.GAME_OVER:
                // Game over takes a static clip from DoorSpawner rather than a field on this
                // component.
                doorTypeSound.clip = DoorSpawner.gameOverDoorSound;
                break;
        }
        PlaySound(doorTypeSound);
    }
    
    void OnCloseDoor ()
    {
        doorOpenClose.clip = doorClose;
        PlaySound(doorOpenClose);
    }
}
