/*
 * Loads the main-task table at construction and keys each task by its id; a later row with a
 * repeated id replaces the earlier one.
 */
using System.Collections.Generic;

// Today's main tasks, from the text_MainTask table.
public class MainTaskController
{
    public Dictionary<int, MainTaskUI> todayMainTaskList = new Dictionary<int, MainTaskUI>();

    public MainTaskController()
    {
        foreach (MainTaskUI t in DungeonsController.LoadTable<MainTaskUI>("text_MainTask"))
        {
            todayMainTaskList[t.id] = t;
        }
    }
}
