/*
 * Spawns the secret-mission panel from its prefab and writes one task's name, description and
 * progress into it. RefreshData can rewrite the same panel later, and DeleteMe destroys its
 * object.
 */
using UnityEngine;

// The secret mission: the first main task of the day not yet done.
public class SecretMission : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Name;
    [SerializeField]
    private MDSQYText lab_Describe;
    [SerializeField]
    private MDSQYText lab_Progress;

    public static SecretMission Create(MainTaskUI task)
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/SecretMission", LoadType.GAMEOBJECT)) as GameObject;
        SecretMission sm = go.GetComponent<SecretMission>();
        sm.RefreshData(task);
        return sm;
    }

    public void RefreshData(MainTaskUI task)
    {
        lab_Name.text = task.name;
        lab_Describe.text = task.describe;
        // The format's first slot gets an empty string and its second the task's total progress.
        lab_Progress.text = string.Format(StringsController.GetString(38043), string.Empty, task.totalProgress);
    }

    public void DeleteMe()
    {
        Destroy(gameObject);
    }
}
