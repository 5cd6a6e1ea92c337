/*
 * Drives a blessing panel. On the first show it fills the static texts and sprites once. Each time
 * it becomes visible it requests the blessing state from ExcessDataManager and redraws a counter
 * and a start button from that state. The counter text comes from a template string with "@" and
 * "$" placeholders, and the start button is dimmed and made untappable once the blessing is used.
 * GetPrize requests the prize only while the state exists and is unused, and its callback redraws
 * the state before showing either a reward window or an error prompt.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;

public class BlessingManager : UIExcessBase {

    #region Ngui

    public SXSprite startBlessing;

    public MDSQYText count;

    public SXSprite background;

    public MDSQYText mName;

    public MDSQYText prompt;
    #endregion

    /// <summary>
    /// Guards Init so the static labels and sprites are assigned only on the first visible call.
    /// </summary>
    private bool mInit = false;

    void Start()
    {
    }

    private void Init()
    {
        if (!mInit)
        {
            mInit = true;
            if (mName != null)
            {
                mName.text = StringsController.GetString(14304);
            }

            if (prompt != null)
            {
                prompt.text = StringsController.GetString(14357);
            }

            if (startBlessing != null)
            {
                startBlessing.setSpriteName(StringsController.GetString(14302));
            }

            if (background != null)
            {
                background.setSpriteName(StringsController.GetString(14306));
            }

            if (count != null)
            {
                count.text = string.Empty;
            }
        }
    }

    public override void SetVisible( bool visible )
    {
        if (visible)
        {
            Init();
            // ShowView is the callback of this request, so the view is drawn from the state the
            // request stored on ExcessDataManager.Instance.
            ExcessDataManager.requestBlessingState(ShowView);
        }
        base.SetVisible( visible );
    }

    private void ShowView()
    {
        BlessingState blessingState = ExcessDataManager.Instance.blessingState;
        if (blessingState != null)
        {
            if (blessingState.discontinuous)
            {
                // Clearing the flag means the prompt appears once per discontinuity; SetCount() is
                // handed to the prompt as its callback and resets the stored counts.
                blessingState.discontinuous = !blessingState.discontinuous;
                UIPrompt.ShowErrorPrompt(StringsController.GetString(14351), SetCount);
            }

            SetCount(blessingState.maxCount, blessingState.currCount);
            ShowStart(!blessingState.used);
        }
    }

    /// <summary>
    /// Resets the shared state to minMaxCount and zero, writing into ExcessDataManager's object so
    /// later redraws see the reset values.
    /// </summary>
    private void SetCount()
    {
        BlessingState blessingState = ExcessDataManager.Instance.blessingState;
        if (blessingState != null)
        {
            blessingState.maxCount = blessingState.minMaxCount;
            blessingState.currCount = 0;
            SetCount(blessingState.maxCount, blessingState.currCount);
        }
    }

    private void ShowPrize()
    {
        ShowView();
        BlessingPrize blessingPrize = ExcessDataManager.Instance.blessingPrize;
        if (blessingPrize != null)
        {
            if (blessingPrize.state)
            {
                UIPrompt.ShowRewardWindow(StringsController.GetString(14353)
                    , StringsController.GetString(14354)
                    , StringsController.GetString(14355)
                    , blessingPrize.reward);
            }
            else
            {
                UIPrompt.ShowErrorPrompt(StringsController.GetString(14352));
            }
        }
    }

    private void SetCount(int max, int curr)
    {
        if (count != null)
        {
            // Example: with curr 3 and max 7, the template's "@" becomes 3 and "$" becomes 7; a
            // missing template leaves the label unchanged.
            string str = StringsController.GetString(14305);
            if (str != null)
            {
                str = str.Replace("@", curr.ToString());
                str = str.Replace("$", max.ToString());
                count.text = str;
            }
        }
    }

    private void ShowStart(bool show)
    {
        if (startBlessing != null)
        {
            // Full alpha when the start button is active and half alpha when it is not; the
            // collider switch below is what actually blocks taps.
            MiniItween.ColorTo(startBlessing.gameObject, new Vector4(1, 1, 1, !show ? 0.5f : 1), 0);
            BoxCollider collider = startBlessing.GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.enabled = show;
            }
        }
    }

    private void GetPrize()
    {
        if (ExcessDataManager.Instance.blessingState != null && !ExcessDataManager.Instance.blessingState.used)
        {
            ExcessDataManager.requestBlessingPrize(ShowPrize);
        }
    }
}
