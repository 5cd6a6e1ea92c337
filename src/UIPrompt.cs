/*
 * Each prompt is built from the Pack/UIPrompt prefab by one shared factory, which keeps the close
 * callback on the instance. Both show paths then rely on OnBtnOk as the single exit that removes
 * the object.
 */
using System;
using UnityEngine;

// A prompt: an error text that closes by itself after SHOW_TIME seconds, or a reward window that waits;
// a tap (SendMessage "OnBtnOk" on the prompt) closes either, then the callback runs.
public class UIPrompt : MonoBehaviour
{
    private const float SHOW_TIME = 2f;

    [SerializeField]
    private MDSQYText lab_Title;
    [SerializeField]
    private MDSQYText lab_Content;
    [SerializeField]
    private MDSQYText lab_Reward;
    [SerializeField]
    private MDSQYText lab_OKTitle;

    private Action onClose;

    private static UIPrompt Create(string title, string content, Action callback)
    {
        GameObject go = EmptyLoad.CreateObj(PrefabLoader.getPrefab("Pack/UIPrompt", LoadType.GAMEOBJECT));
        go.SetActive(true);
        UIPrompt p = go.GetComponent<UIPrompt>();
        p.lab_Title.text = title;
        p.lab_Content.text = content;
        p.onClose = callback;
        return p;
    }

    public static void ShowErrorPrompt(int errorCode, Action callback)
    {
        ShowErrorPrompt(StringsController.GetString(errorCode), callback);
    }

    public static void ShowErrorPrompt(string text, Action callback = null)
    {
        UIPrompt p = Create(string.Empty, text, callback);
        // The timer fires the same OnBtnOk that a tap would, so an error prompt's callback runs on
        // either path.
        p.Invoke("OnBtnOk", SHOW_TIME);
    }

    public static void ShowRewardWindow(string title, string content, string okTitle, object reward)
    {
        // With no callback and no timer, this window stays open until OnBtnOk is sent.
        UIPrompt p = Create(title, content, null);
        p.lab_OKTitle.text = okTitle;
        p.lab_Reward.text = Convert.ToString(reward);
    }

    void OnBtnOk()
    {
        // Cancels the pending timed close, so a tap within SHOW_TIME does not trigger a second
        // close.
        CancelInvoke("OnBtnOk");
        Destroy(gameObject);
        if (onClose != null)
        {
            onClose();
        }
    }
}
