using UnityEngine;

/// <summary>
/// A door on a floor. It rotates open or shut with iTween and raises static events that the spawner
/// and the floor manager listen to.
/// </summary>
public class Door : MonoBehaviour
{
	//Types of doors on game
	internal DoorType myDoorType;

	//Events: Door opened event and Door Closed Event
	public delegate void DoorOpen (DoorType dType, Vector3 doorPos);
	public delegate void DoorOpenComplete (DoorType dType);
	public delegate void DoorClose ();
    public delegate void DoorCloseComplete();

	//Instances of Events
	public static event DoorOpen OnDoorOpen;
	public static event DoorOpenComplete OnDoorOpenComplete;
	public static event DoorClose OnDoorClose;
    public static event DoorCloseComplete OnDoorCloseComplete;

	//Boolean flag for the Door open/close check
	internal bool isOpen;

	//Parent/Pivot object
	private GameObject doorPivot;

	void Awake ()
    {
		doorPivot = this.gameObject;
	}

	void Start ()
    {
	}

	/*
	 * This function is responsible for opening the door.
	 * The door is rotated to its corresponding open state with an animation in specified time.
	 * Oncomplete door opened event is called.
	 */
	public void OpenDoor ()
    {
		// Raised before the animation starts, so the spawner can move the matching object behind
		// the door while it opens.
		if (OnDoorOpen != null)
			OnDoorOpen (myDoorType, transform.position);
		iTween.RotateTo (doorPivot, 
			iTween.Hash
			(
				"y", 1.5f,
				"time",FloorManager.instance.camAnimSpeed, 
				"EaseType", "easeInSine",
				"oncomplete", "OpenDoorComplete",
				"oncompletetarget", this.gameObject
			));
	}

	/*
	 * This function makes the boolean flag true because door open animation has completed.
	 * It also triggers the event of open door completed.
	 */
	void OpenDoorComplete ()
    {
        // The door counts as open only after the animation has finished, so CloseDoor does nothing
        // while the door is still opening.
        isOpen = true;
		if (OnDoorOpenComplete != null)
			OnDoorOpenComplete (myDoorType);
	}

	/*
	 * This function closes the door if it is open and triggers the door close event.
	 */
	public void CloseDoor ()
    {
		// Closing an already closed door must not raise OnDoorClose or move the spawned object
		// back a second time.
		if (isOpen) {
			if (OnDoorClose != null)
				OnDoorClose ();
			iTween.RotateTo (doorPivot, 
				iTween.Hash
				(
					"y", -90,
					"time", FloorManager.instance.camAnimSpeed * 0.9f,
					"EaseType", "easeOutSine",
					"oncomplete", "CloseDoorComplete",
					"oncompletetarget", this.gameObject
				));
		}
	}

    void CloseDoorComplete()
    {
        // Checked again because the close tween can finish after another call has already reset
        // the flag.
        if (isOpen) 
        {
            isOpen = false;
            if (OnDoorCloseComplete != null)
                OnDoorCloseComplete();
        }
    }
}
