/*
 * Instance builds the quit dialog on first use and MyStart fills its texts. OK calls
 * Application.Quit; Cancel destroys the dialog, so IsExist turns false and the next Instance
 * builds a new one.
 */
using UnityEngine;

// The quit dialog Escape opens, one at a time: OK quits the game, Cancel closes the dialog.
public class BanQuitController : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Content;
    [SerializeField]
    private MDSQYText lab_OKTitle;
    [SerializeField]
    private MDSQYText lab_CancelTitle;

    private static BanQuitController _instance;

    public static BanQuitController Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = EmptyLoad.CreateObj(PrefabLoader.getPrefab("Pack/BanQuitController", LoadType.GAMEOBJECT));
                _instance = go.GetComponent<BanQuitController>();
            }
            return _instance;
        }
    }

    public static bool IsExist()
    {
        // Lets callers check for an open dialog without creating one.
        return _instance != null;
    }

    public void MyStart()
    {
        lab_Content.text = StringsController.GetString(19901);
        lab_OKTitle.text = StringsController.GetString(1050);
        lab_CancelTitle.text = StringsController.GetString(1059);
        gameObject.SetActive(true);
    }

    void OnBtnOK()
    {
        Application.Quit();
    }

    void OnBtnCancel()
    {
        Destroy(gameObject);
    }
}
