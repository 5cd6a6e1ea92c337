using UnityEngine;

// One part of the menu (Part_1 ...); SQYUIController switches between them and hands them the bar taps.
public class TALVENOPartBaseController : MonoBehaviour
{
    public virtual void OnBtnRank() { }

    public virtual void OnBtnAdventure() { }

    public virtual string getRankTitle() { return string.Empty; }

    public virtual string getTitle() { return string.Empty; }

    public virtual int OnBack() { return 0; }

    public virtual void uiWillShowPart() { }

    public virtual void uiWillHiddenPart() { }

    public virtual void uiDidHiddenPart() { }

    public virtual void uiDidShowPart() { }

    public virtual int uiResetPart() { return 0; }
}
