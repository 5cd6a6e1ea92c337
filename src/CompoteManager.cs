/*
 * Drives a gift panel with a countdown. On the first show it sets static sprites and texts and
 * hides the prize. On every show it requests the gift state and redraws the prize visibility, the
 * prompt and a once-per-second countdown to the state's overTime. When the countdown passes server
 * time while another gift is due, the prize is shown as ready. GetPrize requests the gift only
 * when one is ready; the response redraws the state, sends two tracking events and opens a reward
 * window.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;

public class CompoteManager : UIExcessBase
{

    #region Ngui

    public QuarternSXSprite background;

    public TALVENOSprite prize;

    public MDSQYText prizeText;

    public MDSQYText prompt;

    public MDSQYText mTime;

    public SXSprite title;

    #endregion

    /// <summary>
    /// Makes Init run once, on the first visible call.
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
            if (prize != null)
            {
                prize.PlayAnim(StringsController.GetString(14504));
            }

            if (prizeText != null)
            {
                prizeText.text = StringsController.GetString(14508);
            }

            SetPrizeState(false);

            if (title != null)
            {
                title.setSpriteName(StringsController.GetString(14501));
            }

            if (mTime != null)
            {
                mTime.text = string.Empty;
            }
        }
    }

    public override void SetVisible(bool visible)
    {
        if (visible)
        {
            Init();
            // ShowState is the request's callback and reads the state the request stored on
            // ExcessDataManager.Instance.
            ExcessDataManager.requestCompoteState(ShowState);
        }
        base.SetVisible( visible );
    }

    private void ShowState()
    {
        CompoteState compoteState = ExcessDataManager.Instance.compoteState;
        if (compoteState != null)
        {
            SetPrizeState(compoteState.hasPrize);
            SetPrompt(compoteState.hasNext);
            if (compoteState.hasNext)
            {
                // Called by name, so renaming UpdateTime breaks the countdown. It starts at once
                // and repeats every second; a countdown already running is replaced.
                CancelInvoke("UpdateTime");
                InvokeRepeating("UpdateTime", 0.0f, 1f);
            }
            else
            {
                // A time one second after MinValue passes SetTime's MinValue guard and lies before
                // server time, so it takes the expired branch: overTime is reset and, because
                // hasNext is false, the time label is cleared.
                SetTime(DateTime.MinValue.AddSeconds(1));
            }
        }
    }

    private void ShowPrize()
    {
        ShowState();
        if (ExcessDataManager.Instance.compotePrize != null)
        {
            GooglePlusAccountManager.doSendPangeaEvent(GooglePlusAccountManager.PANGEA_EVENTS.DT_TAP_GITFTS_RECEIVE, 14551.ToString(), null);
            Adjust.trackEvent("ADJUST_EVENT_TOKEN", null);
            UIPrompt.ShowRewardWindow(StringsController.GetString(14551)
                , StringsController.GetString(14552)
                , StringsController.GetString(14553)
                , ExcessDataManager.Instance.compotePrize.reward);
        }
    }

    private void SetPrizeState(bool show)
    {
        if (background != null)
        {
            // Picks one of two background sprites by whether a prize is ready, and shows the prize
            // animation and label only in that case.
            background.setSpriteName(StringsController.GetString(!show ? 14503 : 14502));
        }
        if (prize != null)
        {
            NGUITools.SetActive(prize.gameObject, show);
        }
        if (prizeText != null)
        {
            NGUITools.SetActive(prizeText.gameObject, show);
        }
    }

    private void SetPrompt(bool next)
    {
        if (prompt != null)
        {
            prompt.text = StringsController.GetString(!next ? 14507 : 14506);
        }
    }

    private void UpdateTime()
    {
        if (ExcessDataManager.Instance.compoteState != null)
        {
            SetTime(ExcessDataManager.Instance.compoteState.overTime);
        }
    }

    private void SetTime(DateTime _time)
    {
        // MinValue means no countdown: once a countdown expires, overTime is set to MinValue, so
        // later ticks of the repeating UpdateTime do nothing.
        if (mTime != null && _time != DateTime.MinValue)
        {
            if (_time < AdjustLocalTime.getServerTimeNow())
            {
                CompoteState compoteState = ExcessDataManager.Instance.compoteState;
                if (compoteState != null )
                {
                    compoteState.overTime = DateTime.MinValue;
                    if (compoteState.hasNext)
                    {
                        // Marks the gift ready in the shared state, which GetPrize checks before
                        // requesting it.
                        ExcessDataManager.Instance.compoteState.hasPrize = true;
                        SetPrizeState(true);
                    }
                    else
                    {
                        mTime.text = string.Empty;
                    }
                }
            }
            else
            {
                // While time remains, the label is rebuilt on every tick from template 14505 and
                // the target time.
                mTime.text = DateHelper.ReplaceTimeSecond(StringsController.GetString(14505), _time);
            }
        }
    }

    private void GetPrize()
    {
        if (ExcessDataManager.Instance.compoteState != null && ExcessDataManager.Instance.compoteState.hasPrize)
        {
            ExcessDataManager.requestCompotePrize(ShowPrize);
        }
    }
}
