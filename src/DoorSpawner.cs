using UnityEngine;

/// <summary>
/// Moves one shared object, chosen by door type, behind the opened door and puts it back home when
/// the door has closed.
/// </summary>
public class DoorSpawner : MonoBehaviour
{
	//Objects where doors from the inventory will be spawned randomly
	public Transform[] gameOverDoors;
	public Transform upstairs;
	public Transform downstairs;
    public Transform deadEnd;
	public Transform upstairsHole;

    public static AudioClip gameOverDoorSound;
	//Object from which random door will be spawned on the floor when called
	private Transform spawnDoor;

	//Home position of the door where it goes back after closing
	private Vector3 homePosition;

	void OnEnable ()
    {
		Door.OnDoorOpen += SpawnDoor;
		Door.OnDoorCloseComplete += DespawnDoor;
	}

	void OnDisable ()
    {
		Door.OnDoorOpen -= SpawnDoor;
        Door.OnDoorCloseComplete -= DespawnDoor;
	}

	/*
	 * This function moves the object matching the door type to the position of the opened door.
	 */
	void SpawnDoor (DoorType dType, Vector3 doorPos)
    {
		switch (dType) {
		case DoorType.MOVE_UP: spawnDoor = upstairs; break;
		case DoorType.MOVE_DOWN: spawnDoor = downstairs; break;
		case DoorType.DEAD_END: spawnDoor = deadEnd; break;
		case DoorType.DROP_TO_GROUND: spawnDoor = upstairsHole; break;
		case DoorType.DROP_X_FLOORS: spawnDoor = downstairs; break;
        case DoorType.MOVE_UP_X_FLOORS: spawnDoor = upstairs; break;
        // The clip of the chosen monster door is kept in a static field so other code can play the
        // matching sound.
        case DoorType.GAME_OVER: spawnDoor = gameOverDoors [Random.Range (0, gameOverDoors.Length)]; gameOverDoorSound = spawnDoor.GetComponent<AudioSource>().clip;  break;
		}
		// Only one home position is stored, so one spawned door can be out at a time. Every open
		// must be followed by a close before the next open.
		homePosition = spawnDoor.position;
		spawnDoor.position = doorPos;

	}

	/*
	 * This function resets the new spawned door to its original home position.
	 */
	void DespawnDoor ()
    {
		spawnDoor.position = homePosition;
	}
}
