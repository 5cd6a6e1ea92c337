/*
 * Creates the day missions screen; SetVisible rebuilds its scroll list with one text cell per
 * loaded mission.
 */
using UnityEngine;

// The day missions screen.
public class DayMissionManager : MonoBehaviour
{
    [SerializeField]
    private ScrollList missionList;

    public static DayMissionManager CreateDayMission()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/DayMissionManager", LoadType.GAMEOBJECT)) as GameObject;
        return go.GetComponent<DayMissionManager>();
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
        // The list is cleared and refilled even when the screen is being hidden.
        missionList.AllReset();
        for (int i = 0; i < DayMissionDataManager.missions.Count; i++)
        {
            DayMissionData m = DayMissionDataManager.missions[i];
            GameObject cell = new GameObject("mission" + m.id);
            // The string id is 38038 plus the state, so state 2 (rewarded) reads string 38040.
            cell.AddComponent<MDSQYText>().text = m.name + "  " + StringsController.GetString(38038 + m.state);
            cell.transform.position = missionList.GetPos(i);
            missionList.AddScrollItem(cell);
        }
        missionList.UpdateHeight(true);
    }

    public string getTitleName()
    {
        return StringsController.GetString(38037);
    }
}
