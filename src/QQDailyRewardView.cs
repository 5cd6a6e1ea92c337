using UnityEngine;

// The older daily reward view: closing it goes on to the notice board (10) and reports it gone (11).
public class QQDailyRewardView : MonoBehaviour
{
    public delegate void DelegateBehaviour(int flag);
    public event DelegateBehaviour myDelegateBehaviour;

    public static QQDailyRewardView CreateView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/QQDailyRewardView", LoadType.GAMEOBJECT)) as GameObject;
        return go.GetComponent<QQDailyRewardView>();
    }

    private void OnBtnClose()
    {
        report(10);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        report(11);
    }

    private void report(int flag)
    {
        if (myDelegateBehaviour != null)
        {
            myDelegateBehaviour(flag);
        }
    }
}
