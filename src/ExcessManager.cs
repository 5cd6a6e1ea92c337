using UnityEngine;

// the excess screen: the daily blessing and timed gift panels, or the wish panel
public class ExcessManager : MonoBehaviour
{
    public UIExcessBase[] excessViews;
    public UIExcessBase wishView;

    private EExcessType mType = EExcessType.Excess;

    public static ExcessManager CreateExcessManager()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/ExcessManager", LoadType.GAMEOBJECT);
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        return obj.GetComponent<ExcessManager>();
    }

    public void SetVisible(bool visible)
    {
        foreach (UIExcessBase view in excessViews)
        {
            view.SetVisible(visible && mType == EExcessType.Excess);
        }
        wishView.SetVisible(visible && mType == EExcessType.Wish);
        if (!visible)
        {
            // leaving the screen: the next opening shows the excess panels
            mType = EExcessType.Excess;
        }
    }

    public void ShowExcessView(EExcessType type)
    {
        mType = type;
        SetVisible(true);
    }

    public string getTitleName()
    {
        return StringsController.GetString(mType == EExcessType.Wish ? 14601 : 14301);
    }
}
