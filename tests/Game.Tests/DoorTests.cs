/*
 * Each test plays from the fresh scene SceneTest builds: floor 0, one life and a full meter of 3
 * parts. Open gives the leftmost door of the current floor a type and taps it, and the test then
 * checks the returned screen text, the manager's fields and the console output. Moves, falls,
 * monsters, game over, completion, retry, reset and the option keys are covered here. The last
 * test calls SetDoorType on its own over 300 floor numbers and checks the rules for which door
 * types a floor gets.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DoorTests : SceneTest
{
    [Fact]
    public void UpDoorsRaiseDownDoorsLowerAndAJumpOverABonusFloorGivesALife()
    {
        // The first jump goes from floor 0 to 3, which the door text shows as "MOVE UP 3 FLOORS".
        Open(DoorType.MOVE_UP_X_FLOORS);
        Assert.Equal("MOVE UP 3 FLOORS", gui.DoorInfo.text);
        // The second jump goes from 3 to 6, and lives rise from the starting 1 to 2.
        string screen = Open(DoorType.MOVE_UP_X_FLOORS);
        Assert.Contains("CurrentFloor: 6\n", screen);
        Assert.Contains("FloorMovementText: 3 (green)", screen);
        Assert.Equal(2, manager.Lives);

        Assert.Contains("CurrentFloor: 6\n", Open(DoorType.DEAD_END));
        screen = Open(DoorType.MOVE_DOWN);
        Assert.Contains("CurrentFloor: 5\n", screen);
        Assert.Contains("FloorMovementText: 1 (red)", screen);
        Assert.Contains("arrow: ARROW_DOWN", screen);
        // Dropping 3 floors from 5 gives floor 2, but the score stays 6, the highest floor
        // reached, and no life is lost.
        screen = Open(DoorType.DROP_X_FLOORS);
        Assert.Contains("CurrentFloor: 2\n", screen);
        Assert.Contains("FloorMovementText: 3 (red)", screen);
        Assert.Equal(6, manager.score);
        Assert.Equal(2, manager.Lives);

        // A jump from below the best floor checks only the floors it reaches for a bonus.
        Open(DoorType.MOVE_UP_X_FLOORS);
        Open(DoorType.MOVE_UP);
        Open(DoorType.MOVE_UP);
        Open(DoorType.MOVE_DOWN);
        Assert.Contains("CurrentFloor: 9\n", Open(DoorType.MOVE_UP_X_FLOORS));
        Assert.Equal(2, manager.Lives);
        Open(DoorType.MOVE_UP);
        Assert.Equal(3, manager.Lives);
    }

    [Fact]
    public void AFallLandsOnTheGroundAndTakesAPartOfTheMeter()
    {
        Open(DoorType.MOVE_UP_X_FLOORS);
        string screen = Open(DoorType.DROP_TO_GROUND);
        Assert.Contains("CurrentFloor: 0\n", screen);
        Assert.Contains("life meter: 2 of 3", screen);
        Assert.Equal(0, manager.player.transform.position.y);
        Assert.Contains("Sound: cameraShake", output.ToString());

        // A move down from floor 1 also lands on the ground and counts as a fall, taking the meter
        // from 2 to 1.
        Open(DoorType.MOVE_UP);
        Assert.Contains("life meter: 1 of 3", Open(DoorType.MOVE_DOWN));
        Assert.Equal(0, manager.CurrentFloor);
    }

    [Fact]
    public void AMonsterDrainsTheMeterWhileLivesAreLeftAndIsAFallOnTheLastLife()
    {
        // Two jumps give floor 6 with 2 lives, so the monsters below first drain the meter before
        // a life goes.
        Open(DoorType.MOVE_UP_X_FLOORS);
        Open(DoorType.MOVE_UP_X_FLOORS);
        Assert.Contains("life meter: 2 of 3", Open(DoorType.GAME_OVER));
        Assert.Equal("GAME OVER", gui.DoorInfo.text);
        Assert.Equal(6, manager.CurrentFloor);

        // The meter goes from 2 to 1, then reaches 0 on the next monster, which costs a life,
        // leaving 1, and refills the meter to 3 while the floor stays 6.
        Open(DoorType.GAME_OVER);
        string screen = Open(DoorType.GAME_OVER);
        Assert.Contains("LivesText: 1 (red)", screen);
        Assert.Contains("life meter: 3 of 3", screen);
        Assert.Equal(6, manager.CurrentFloor);

        // With one life left, a monster sends the player to the ground and takes a part, like a
        // fall.
        Assert.Contains("life meter: 2 of 3", Open(DoorType.GAME_OVER));
        Assert.Equal(0, manager.CurrentFloor);
    }

    [Fact]
    public void LosingTheLastPartOfTheLastLifeIsGameOver()
    {
        // Two ground falls take the meter from 3 to 1. The jump to 3 adds no life, and the 3-floor
        // drop back to 0 takes the last part on the last life.
        Open(DoorType.DEAD_END);
        Open(DoorType.DROP_TO_GROUND);
        Open(DoorType.DROP_TO_GROUND);
        Open(DoorType.MOVE_UP_X_FLOORS);
        string screen = Open(DoorType.DROP_X_FLOORS);

        Assert.StartsWith("screen: GameOverScreen\n", screen);
        Assert.Contains("Score: 3\n", screen);
        Assert.Contains("BestScore: 3\n", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("Best"));
        Assert.Contains("Sound: gameOver", output.ToString());

        // Only output written after this point is checked, so the door sound from the earlier taps
        // is ignored.
        int length = output.ToString().Length;
        Program.Command("tap 1");
        Assert.DoesNotContain("Sound: doorOpen", output.ToString().Substring(length));
    }

    [Fact]
    public void ReachingFloor100CompletesTheGame()
    {
        Open(DoorType.MOVE_UP);
        // Raising X_Floors makes the next jump go from 1 to 100. The completion screen shows a
        // score of 1, not 100.
        manager.X_Floors = 99;
        string screen = Open(DoorType.MOVE_UP_X_FLOORS);

        Assert.StartsWith("screen: GameCompleteScreen\n", screen);
        Assert.Contains("Score: 1\n", screen);
    }

    [Fact]
    public void EscapeWhileADoorOpensRetriesWithTheDoorsClosed()
    {
        Open(DoorType.MOVE_UP_X_FLOORS);
        Open(DoorType.MOVE_UP_X_FLOORS);
        Open(DoorType.GAME_OVER);
        Door door = Doors(6)[0];
        Input.touches.Add(new Touch { position = Camera.main.WorldToScreenPoint(door.transform.position) });
        // The frame cap of 100 makes a door that never opens fail the assertion instead of looping
        // forever.
        for (int frame = 0; frame < 100 && !door.isOpen; frame++)
            Engine.Frame();
        Assert.True(door.isOpen);

        // Escape during the door's opening returns to floor 0 with one life and a full meter. It
        // closes the door and puts the camera back at (0, 0, -10).
        string screen = Program.Command("escape");

        Assert.StartsWith("screen: GamePlayScreen\n", screen);
        Assert.Contains("CurrentFloor: 0\n", screen);
        Assert.Contains("life meter: 3 of 3", screen);
        Assert.False(door.isOpen);
        Assert.Equal(new Vector3(0, 0, -10), manager.cam.transform.position);
        Assert.Equal(1, manager.Lives);
    }

    [Fact]
    public void ResetGoesBackToThePlayScreenAndDealsTheDoorsAgain()
    {
        Open(DoorType.MOVE_UP);
        // Every door is first set to DEAD_END, so a MOVE_UP found after the reset can only come
        // from the doors being dealt again.
        foreach (GameObject floor in manager.floors)
            foreach (Door door in floor.GetComponent<FloorInfo>().doors)
                door.myDoorType = DoorType.DEAD_END;

        string screen = Program.Command("press OnReset");

        Assert.StartsWith("screen: PlayScreen\n", screen);
        Assert.Equal(0, manager.CurrentFloor);
        Assert.All(manager.floors, floor => Assert.Contains(floor.GetComponent<FloorInfo>().doors, door => door.myDoorType == DoorType.MOVE_UP));
    }

    [Fact]
    public void OptionsRateAndTheBackKey()
    {
        string screen = Program.Command("press OnOptions");
        Assert.StartsWith("screen: OptionScreen\n", screen);
        Assert.Contains("RestoreButton: Restore", screen);
        Program.Command("press OnRate");
        Assert.Contains("Open URL: " + gui.android_RateUrl, output.ToString());

        // The first escape leaves the options for the play screen without quitting, and a second
        // escape on the play screen quits.
        Assert.StartsWith("screen: PlayScreen\n", Program.Command("escape"));
        Assert.False(Application.quit);
        Program.Command("escape");
        Assert.True(Application.quit);
    }

    [Fact]
    public void FloorsAreMadeWithMoreDoorsAsThePlayerClimbs()
    {
        // Five jumps of 3 reach floor 15, and floors up to at least 17 have been made by then.
        for (int i = 0; i < 5; i++)
            Open(DoorType.MOVE_UP_X_FLOORS);

        Assert.Equal(3, Doors(6).Length);
        Assert.Equal(4, Doors(11).Length);
        Assert.Equal(5, Doors(17).Length);
    }

    [Fact]
    public void EachFloorHasOneWayUpDistinctOtherDoorsAndSpacedMonsters()
    {
        foreach (GameObject prefab in manager.floorObjects)
        {
            // Each floor prefab is made once and then given floor numbers 0 to 299 in turn.
            FloorInfo floor = ((GameObject)Object.Instantiate(prefab, new Vector3(0, -50, 0), Quaternion.identity)).GetComponent<FloorInfo>();
            // GO_DoorRandom is static and keeps its value between runs, so it is set to 0 before
            // each prefab's run to start all runs alike.
            FloorManager.GO_DoorRandom = 0;
            for (int n = 0; n < 300; n++)
            {
                // This is the value from before SetDoorType runs. It is the end of the previous
                // monster-free stretch, which a new GAME_OVER door must lie beyond.
                int stretchEnd = FloorManager.GO_DoorRandom;
                floor.floorNumber = n;
                floor.SetDoorType();
                List<DoorType> types = floor.doors.Select(door => door.myDoorType).ToList();

                Assert.Single(types, DoorType.MOVE_UP);
                if (types.Count >= 3)
                    Assert.Equal(types.Count, types.Distinct().Count());
                if (n <= manager.X_Floors + 1)
                    Assert.DoesNotContain(DoorType.DROP_X_FLOORS, types);
                if (types.Contains(DoorType.GAME_OVER))
                    Assert.True(n > 3 && n > stretchEnd && FloorManager.GO_DoorRandom >= n + 2);
            }
        }
    }
}
