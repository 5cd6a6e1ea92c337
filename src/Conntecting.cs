using UnityEngine;

// The "connecting" cover shown while a request is out. While it shows, a new ShowView keeps the
// message unless bChangeMessageContent is set (the flag is used up by that call).
public class Conntecting : MonoBehaviour
{
    public static bool bChangeMessageContent = false;

    private static Conntecting self;

    [SerializeField]
    private MDSQYText lab_Message;

    public static void ShowView(int id)
    {
        if (self == null)
        {
            self = EmptyLoad.CreateObj(PrefabLoader.getPrefab("Pack/Conntecting", LoadType.GAMEOBJECT)).GetComponent<Conntecting>();
            self.gameObject.SetActive(false);
        }
        if (!self.gameObject.activeSelf || bChangeMessageContent)
        {
            self.lab_Message.text = StringsController.GetString(id);
        }
        bChangeMessageContent = false;
        self.gameObject.SetActive(true);
    }

    public static void HiddenView()
    {
        if (self != null)
        {
            self.gameObject.SetActive(false);
        }
    }
}
