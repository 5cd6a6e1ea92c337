// the notice answer: the login notice's text and the image URLs of the board and the main view strip
public class NoticeResponse : Response
{
    public string notice_login;
    public string[] notice;
    public string[] mainView;

    public override void handleResponse()
    {
        if (status != ERROR)
        {
            onApplicationLaunched.noticeController.SetNotice(notice_login, notice, mainView);
        }
    }
}
