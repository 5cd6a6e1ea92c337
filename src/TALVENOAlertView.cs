/*
 * Builds the common alert from its prefab and animates it. showView scales the box up from a
 * flattened scale; hiddenView reports that it will hide, then scales the box back down. When each
 * tween ends, it hands over to showViewEnd or hiddenViewEnd.
 */
using System.Collections.Generic;
using UnityEngine;

// The common dialog: texts are the message, the OK title and, when given, the cancel title.
public class TALVENOAlertView : MDBaseAlertView
{
    [SerializeField]
    private GameObject go_Alert;
    [SerializeField]
    private MDSQYText lab_Content;
    [SerializeField]
    private MDSQYText lab_OKTitle;
    [SerializeField]
    private MDSQYText lab_CancelTitle;
    [SerializeField]
    private GameObject btn_Cancel;

    /// <summary>
    /// A Y scale of 0 flattens the box vertically; both tweens use it as their hidden end.
    /// </summary>
    private Vector3 v3_hidden = new Vector3(1, 0, 1);

    public static TALVENOAlertView CreateAlertView(int tag, string[] texts)
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOAlertView", LoadType.GAMEOBJECT);
        GameObject go = Instantiate(prefab) as GameObject;
        TALVENOAlertView av = go.GetComponent<TALVENOAlertView>();
        av.alertTag = tag;
        av.lab_Content.text = texts[0];
        av.lab_OKTitle.text = texts[1];
        // With two texts the dialog has OK only; a third text shows the cancel button and titles
        // it. texts needs at least two entries.
        av.btn_Cancel.SetActive(texts.Length > 2);
        if (texts.Length > 2)
        {
            av.lab_CancelTitle.text = texts[2];
        }
        return av;
    }

    public static TALVENOAlertView CreateAlertView(int tag, List<string> texts)
    {
        return CreateAlertView(tag, texts.ToArray());
    }

    public override void showView()
    {
        base.showView();
        go_Alert.transform.localScale = v3_hidden;
        MiniItween.ScaleTo(go_Alert, Vector3.one, 0.2f, MiniItween.EasingType.Normal).myDelegateFunc += showViewEnd;
    }

    public override void hiddenView()
    {
        report(MDAlertBehaviour.VIEW_WILL_HIDDEN);
        MiniItween.ScaleTo(go_Alert, v3_hidden, 0.2f, MiniItween.EasingType.Normal).myDelegateFunc += hiddenViewEnd;
    }
}
