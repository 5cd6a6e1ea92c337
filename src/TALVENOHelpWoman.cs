/*
 * A lazily created singleton guide character whose panel starts hidden. Callers set message;
 * showTextWithAnimation then shows it after a delay, optionally growing it vertically from zero.
 * The bShown flag lets a tap dismiss only a shown panel, and dismissing raises myHelpDidHidden.
 * ReleaseHelpWoman destroys the object, so the next access to self builds a new one.
 */
using UnityEngine;
using System.Collections;

// The guide character: shows its message until the player taps it away.
public class TALVENOHelpWoman : MonoBehaviour
{
    public delegate void HelpDidHidden();
    public event HelpDidHidden myHelpDidHidden;

    [SerializeField]
    private GameObject go_Panel;
    [SerializeField]
    private MDSQYText lab_Message;

    public string message;
    private bool bShown = false;
    private static TALVENOHelpWoman instance;

    public static TALVENOHelpWoman self
    {
        get
        {
            if (instance == null)
            {
                GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/TALVENOHelpWoman", LoadType.GAMEOBJECT)) as GameObject;
                go.name = "TALVENOHelpWoman";
                instance = go.GetComponent<TALVENOHelpWoman>();
                instance.go_Panel.SetActive(false);
            }
            return instance;
        }
    }

    public static void ReleaseHelpWoman()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
    }

    public void showTextWithAnimation(bool animation, float delay)
    {
        StartCoroutine(showTextIE(animation, delay));
    }

    private IEnumerator showTextIE(bool animation, float delay)
    {
        yield return new WaitForSeconds(delay);
        // message is read when the delay ends, so a change made during the wait is what appears.
        lab_Message.text = message;
        go_Panel.SetActive(true);
        if (animation)
        {
            go_Panel.transform.localScale = new Vector3(1f, 0f, 1f);
            MiniItween.ScaleTo(go_Panel, Vector3.one, 0.2f, MiniItween.EasingType.Normal);
        }
        // Set only after the delay, so taps during the wait are ignored.
        bShown = true;
    }

    // a tap on the character
    private void OnClick()
    {
        if (!bShown)
        {
            return;
        }
        // Cleared before the event is raised, so a second tap does nothing and a handler may show
        // the panel again.
        bShown = false;
        go_Panel.SetActive(false);
        if (myHelpDidHidden != null)
        {
            myHelpDidHidden();
        }
    }
}
