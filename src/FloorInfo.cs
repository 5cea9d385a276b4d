/*
 * Gives each door on a floor a door type, with harder types unlocked as the floor number rises.
 * Awake collects the child doors. FloorManager then sets floorNumber and calls SetDoorType, which
 * builds doorTypes as a pool with one code per door, always including code 0 for MOVE_UP.
 * GetRandomDoorType then hands each door one code from that pool without replacement and maps
 * codes 0 to 6 onto DoorType. The static FloorManager.GO_DoorRandom, shared by all floors, spaces
 * out game-over doors.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * This class is attached to the floors in the heirarchy. Its role is to create each floor individually.
 * Difficulty setting increases with the increase of floors to get more challenging
 */
public class FloorInfo : MonoBehaviour
{
	internal int floorNumber;
	internal Door[] doors;
	/// <summary>
	/// Pool of codes for this floor's doors; GetRandomDoorType removes each code it hands out.
	/// </summary>
	List<int> doorTypes = new List<int> ();
	List<int> tempList = new List<int> ();

	void Awake ()
    {
		doors = transform.GetComponentsInChildren<Door> ();
	}


/*
 * This poart of the code is mainly created for the difficulty balacing task.
 */
	void InitList ()
    {
		doorTypes.Clear ();
		tempList.Clear ();

		// Two-door floors get MOVE_UP plus one code picked from the candidates, so exactly one
		// door leads up.
		if (doors.Length == 2) {
			if (floorNumber > 1)
				tempList.Add (1);
			if (floorNumber > 4)
				tempList.Add (3);
			if (floorNumber > FloorManager.instance.X_Floors + 1)
				tempList.Add (4);
            // Code 5 (GAME_OVER) is offered only above floor 3 and above the shared threshold. The
            // threshold then moves 2 to 4 floors ahead even if 5 is not picked. Example: floor 6
            // with a threshold of 0 offers 5 and sets the threshold to 8, 9 or 10.
            if (floorNumber > 3 && floorNumber > FloorManager.GO_DoorRandom)
            {
                tempList.Add(5);
                FloorManager.GO_DoorRandom = floorNumber + Random.Range(2, 5);
            }
            tempList.Add (2);
			tempList.Add (6);
			doorTypes.Add (0);
			doorTypes.Add (tempList [Random.Range (0, tempList.Count)]);
		} 
		else if (doors.Length == 3) {
			if (floorNumber > FloorManager.instance.X_Floors + 1)
				tempList.Add (4);
            if (floorNumber > 3 && floorNumber > FloorManager.GO_DoorRandom)
            {
                tempList.Add(5);
                FloorManager.GO_DoorRandom = floorNumber + Random.Range(2, 5);
            }
			
            tempList.Add (1);
			tempList.Add (2);
			tempList.Add (3);
			tempList.Add (6);
			doorTypes.Add (0);

			// Each drawn code is removed from the candidates, so the other doors get distinct
			// types; there are always at least four candidates, enough for the draws.
			while (doorTypes.Count < 3) {
				int rand = tempList [Random.Range (0, tempList.Count)];
				doorTypes.Add (rand);
				tempList.Remove (rand);
			}
		} 
		else if (doors.Length == 4) {
			if (floorNumber > FloorManager.instance.X_Floors + 1)
				tempList.Add (4);
            if (floorNumber > 3 && floorNumber > FloorManager.GO_DoorRandom)
            {
                tempList.Add(5);
                FloorManager.GO_DoorRandom = floorNumber + Random.Range(2, 5);
            }
			
            tempList.Add (1);
			tempList.Add (2);
			tempList.Add (3);
			tempList.Add (6);
			doorTypes.Add (0);
			while (doorTypes.Count < 4) {
				int rand = tempList [Random.Range (0, tempList.Count)];
				doorTypes.Add (rand);
				tempList.Remove (rand);
			}
		} 
		else {
			if (floorNumber > FloorManager.instance.X_Floors + 1)
				tempList.Add (4);
            if (floorNumber > 3 && floorNumber > FloorManager.GO_DoorRandom)
            {
                tempList.Add(5);
                FloorManager.GO_DoorRandom = floorNumber + Random.Range(2, 5);
            }
			
            tempList.Add (1);
			tempList.Add (2);
			tempList.Add (3);
			tempList.Add (6);
			doorTypes.Add (0);
			while (doorTypes.Count < 5) {
				int rand = tempList [Random.Range (0, tempList.Count)];
				doorTypes.Add (rand);
				tempList.Remove (rand);
			}
		}
		OnInitListComplete ();
	}

	public void OnInitListComplete ()
    {
		foreach (Door door in doors) {
			door.myDoorType = GetRandomDoorType ();
		}
	}

	/*
	 * This function sets each door of the floor an Event
	 */
	public void SetDoorType ()
    {
		InitList ();
	}

	public void ResetDoors ()
    {
		foreach (Door door in doors) 
        {
			if (door.isOpen)
                door.CloseDoor ();
		}
		SetDoorType ();
	}

	public void CloseDoors ()
    {
		foreach (Door door in doors) 
        {
			if (door.isOpen)
                door.CloseDoor ();
		}
	}
	/*
	 * This function selects a random door type at the start of each floor
	 */
	DoorType GetRandomDoorType ()
    {
		DoorType dType = DoorType.MOVE_UP;
		int dIndex = doorTypes [Random.Range (0, doorTypes.Count)];
        // Removing the code keeps later doors on this floor from reusing it.
        doorTypes.Remove(dIndex);
		switch (dIndex) {
		case 0: dType = DoorType.MOVE_UP; break;
		case 1: dType = DoorType.MOVE_DOWN; break;
		case 2: dType = DoorType.DEAD_END; break;
		case 3: dType = DoorType.DROP_TO_GROUND; break;
		case 4: dType = DoorType.DROP_X_FLOORS; break;
		case 5: dType = DoorType.GAME_OVER; break;
		case 6: dType = DoorType.MOVE_UP_X_FLOORS; break;
		}

		return dType;
	}
}
