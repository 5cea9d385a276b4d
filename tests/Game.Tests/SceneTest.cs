using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh device (no stored values, nothing owned, a market that answers unpaid)
// with the start's scene, and keeps what the game writes.
public abstract class SceneTest
{
    protected StringWriter output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.values.Clear();
        StoreInventory.owned.Clear();
        StoreInventory.marketPays = false;
        Console.SetOut(output);
        Program.Build();
    }

    protected FloorManager manager { get { return FloorManager.instance; } }

    protected GUIManager gui { get { return Program.gui; } }

    protected Door[] Doors(int floor)
    {
        return manager.floors[floor].GetComponent<FloorInfo>().doors;
    }

    // Gives the leftmost door of the player's floor the type, and taps it as a user would.
    protected string Open(DoorType type)
    {
        Doors(manager.CurrentFloor)[0].myDoorType = type;
        return Program.Command("tap 1");
    }
}
