/*
 * Covers the starting scene, a first step up, a tap on a door that isn't on the player's floor,
 * and a scene built twice. The second test hooks Door's static open-complete event to see where
 * the upstairs marker stands at the moment the door finishes opening. The last test counts how
 * often a sound and a screen change appear in the output after a rebuild.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void StartShowsThePlayScreenWithTheFirstFloorsOneLifeAndMusic()
    {
        string screen = Program.Screen();

        Assert.StartsWith("screen: PlayScreen\n", screen);
        Assert.EndsWith("life meter: 3 of 3, doors on this floor: 2", screen);
        Assert.Equal(manager.X_Floors, manager.floors.Count);
        Assert.All(manager.floors, floor => Assert.Equal(2, floor.GetComponent<FloorInfo>().doors.Length));
        Assert.Equal(1, manager.Lives);
        Assert.Contains("Sound: music", output.ToString());
    }

    [Fact]
    public void TappingAMoveUpDoorRaisesThePlayerAndTheNextTapIsTaken()
    {
        Door door = Doors(0)[0];
        Transform upstairs = Object.FindObjectsOfType<DoorSpawner>()[0].upstairs;
        Vector3 home = upstairs.position;
        Vector3 behind = home;
        // The handler records the upstairs marker's position at the moment the door finishes
        // opening. The asserts show it sits on the door then and is back at home afterwards.
        Door.DoorOpenComplete seen = type => behind = upstairs.position;
        Door.OnDoorOpenComplete += seen;

        string screen = Open(DoorType.MOVE_UP);
        // The event is static, so the handler is removed right away to keep it from firing in
        // later tests.
        Door.OnDoorOpenComplete -= seen;

        Assert.Equal("MOVE UP", gui.DoorInfo.text);
        Assert.Equal(door.transform.position, behind);
        Assert.Equal(home, upstairs.position);
        Assert.False(door.isOpen);
        // One step up puts the camera and the player 10 units higher, and adds one floor to the
        // list.
        Assert.Equal(new Vector3(0, 10, -10), manager.cam.transform.position);
        Assert.Equal(10, manager.player.transform.position.y);
        Assert.Contains("screen: GamePlayScreen", screen);
        Assert.Contains("CurrentFloor: 1\n", screen);
        Assert.Contains("FloorMovementText: 1 (green)", screen);
        Assert.Contains("arrow: ARROW_UP", screen);
        Assert.Equal(4, manager.floors.Count);

        Open(DoorType.MOVE_UP);
        Assert.Equal(2, manager.CurrentFloor);
    }

    [Fact]
    public void ATapOnADoorOfAnotherFloorDoesNothing()
    {
        // The touch is on floor 1 while the player stands on floor 0, so no door opens, no tween
        // starts and no sound plays.
        Input.touches.Add(new Touch { position = Camera.main.WorldToScreenPoint(Doors(1)[0].transform.position) });
        Engine.Frame();

        Assert.False(Engine.Busy);
        Assert.Equal(0, iTween.Count());
        Assert.DoesNotContain("Sound: doorOpen", output.ToString());
    }

    [Fact]
    public void AnUnloadedSceneNoLongerPlaysSounds()
    {
        Program.Build();
        int length = output.ToString().Length;
        Open(DoorType.DEAD_END);

        // Splitting on the text and subtracting one counts its occurrences. One door sound and one
        // screen change mean the first build's objects do not react as well.
        Assert.Equal(1, output.ToString().Substring(length).Split("Sound: doorOpen").Length - 1);
        Assert.Equal(1, output.ToString().Substring(length).Split("In show screen for: GamePlayScreen").Length - 1);
    }
}
