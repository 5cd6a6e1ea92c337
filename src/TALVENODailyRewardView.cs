/*
 * Creates the daily reward dialog with its title set; FreshUIWithData then writes the days and one
 * reward line per day from the response's data array.
 */
using UnityEngine;
using System.Text;

// The continuous-login reward: the days logged in and the reward of each day.
public class TALVENODailyRewardView : MDBaseAlertView
{
    [SerializeField]
    private MDSQYText lab_Title;
    [SerializeField]
    private MDSQYText lab_Days;
    [SerializeField]
    private MDSQYText lab_Rewards;

    public static TALVENODailyRewardView CreateDailyRewardView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/TALVENODailyRewardView", LoadType.GAMEOBJECT)) as GameObject;
        TALVENODailyRewardView v = go.GetComponent<TALVENODailyRewardView>();
        v.lab_Title.text = StringsController.GetString(38022);
        return v;
    }

    public void FreshUIWithData(AddUpResponse response)
    {
        lab_Days.text = string.Format(StringsController.GetString(38024), response.data[0]);
        StringBuilder sb = new StringBuilder();
        // data[0] is the days count and each later entry is that day's reward, so data {3, 10, 20}
        // gives a line for day 1 with 10 and one for day 2 with 20.
        for (int day = 1; day < response.data.Length; day++)
        {
            sb.AppendLine(string.Format(StringsController.GetString(38023), day, response.data[day]));
        }
        lab_Rewards.text = sb.ToString();
    }
}
