/*
 * Rebuilds the mission list each time freshUIWithData runs, with one text cell per task of today
 * showing its name and total progress.
 */
using UnityEngine;

// The mission list: today's main tasks with their progress.
public class TALVENOMissionView : MonoBehaviour
{
    [SerializeField]
    private ScrollList taskList;

    public static TALVENOMissionView CreateMissionView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/TALVENOMissionView", LoadType.GAMEOBJECT)) as GameObject;
        return go.GetComponent<TALVENOMissionView>();
    }

    public void freshUIWithData()
    {
        // Cleared first, so repeated calls replace the cells instead of adding to them.
        taskList.AllReset();
        int i = 0;
        foreach (MainTaskUI t in onApplicationLaunched.mainTaskController.todayMainTaskList.Values)
        {
            GameObject cell = new GameObject("task" + t.id);
            cell.AddComponent<MDSQYText>().text = string.Format(StringsController.GetString(38043), t.name, t.totalProgress);
            // i counts cells in the dictionary's enumeration order, and that order sets their
            // positions.
            cell.transform.position = taskList.GetPos(i++);
            taskList.AddScrollItem(cell);
        }
        taskList.UpdateHeight(true);
    }
}
