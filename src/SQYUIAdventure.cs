/*
 * Is one cell of the adventure lists. Its setters write straight to its labels, flags and frame
 * sprite, and freshState composes the state line from today's count and stone cost. The list sets
 * a help index with showHelpWithIndex; tapping the arrow hides it and reports the cell and that
 * index through myHelpWithIndex.
 */
using UnityEngine;

// A cell of the adventure lists: a dungeon or a floor with its cost, waves and state.
public class SQYUIAdventure : MonoBehaviour
{
    public delegate void HelpWithIndex(SQYUIAdventure cell, int index);
    public HelpWithIndex myHelpWithIndex;

    [SerializeField]
    private MDSQYText lab_Title;
    [SerializeField]
    private MDSQYText lab_Activity;
    [SerializeField]
    private MDSQYText lab_OverTime;
    [SerializeField]
    private MDSQYText lab_State;
    [SerializeField]
    private SXSprite sp_Frame;
    [SerializeField]
    private GameObject go_Clear;
    [SerializeField]
    private GameObject go_New;
    [SerializeField]
    private GameObject go_Help;

    private int helpIndex;

    public static SQYUIAdventure CreateAdventure()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/SQYUIAdventure", LoadType.GAMEOBJECT);
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        return obj.GetComponent<SQYUIAdventure>();
    }

    public string Title
    {
        set { lab_Title.text = value; }
    }

    public string Activity
    {
        set { lab_Activity.text = value; }
    }

    public string OverTime
    {
        set { lab_OverTime.text = value; }
    }

    public bool showActivity
    {
        set { lab_Activity.gameObject.SetActive(value); }
    }

    public bool showOverTime
    {
        set { lab_OverTime.gameObject.SetActive(value); }
    }

    public bool showClear
    {
        set { go_Clear.SetActive(value); }
    }

    public bool showNew
    {
        set { go_New.SetActive(value); }
    }

    public int curFrame
    {
        // The frame sprite is chosen by number: a value of 3 selects "AdventureFrame3".
        set { sp_Frame.setSpriteName("AdventureFrame" + value); }
    }

    // today's challenges, and the stones a challenge costs when it costs any
    public void freshState(int currentcount, int hightlevelpowercost, int surestone)
    {
        // With a count of 0 the count part is left out entirely.
        string state = currentcount > 0 ? TALVENO.YEString(16620, currentcount) : string.Empty;
        // The stone part is added only when surestone is above 0, so a free challenge shows no
        // cost.
        if (surestone > 0)
        {
            state += " " + TALVENO.YEString(16621, surestone, hightlevelpowercost);
        }
        // Trim removes the leading space left when only the stone part is shown, for example a
        // count of 0 with 5 stones.
        lab_State.text = state.Trim();
    }

    public void showHelpWithIndex(int index)
    {
        // The index is stored so that the tap can report it back to the list.
        helpIndex = index;
        go_Help.SetActive(true);
    }

    // a tap on the guide's arrow
    void OnClickHelp()
    {
        // The arrow hides before the callback runs, so the callback may show it again.
        go_Help.SetActive(false);
        if (myHelpWithIndex != null)
        {
            myHelpWithIndex(this, helpIndex);
        }
    }
}
