/*
 * Makes the login notice pop-up from its prefab; showing it fills the text from the login notice
 * and sets the board to notice images outside the main view.
 */
using UnityEngine;

// the login notice: its text and the notice board's images
public class Announcement : MDBaseAlertView
{
    public MDSQYText lab_Content;
    public BulletinManager board;

    public static Announcement CreateAnnouncementView()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/Announcement", LoadType.GAMEOBJECT);
        GameObject go = Instantiate(prefab) as GameObject;
        return go.GetComponent<Announcement>();
    }

    public override void showView()
    {
        base.showView();
        lab_Content.text = onApplicationLaunched.noticeController.notice_login;
        board.SetScrollListInfoNotice();
        board.IsMainView(false);
        board.SetVisible(true);
        showViewEnd();
    }
}
