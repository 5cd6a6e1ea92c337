/*
 * Asks the server for the notice and takes its answer through SetNotice, which keeps the login
 * text and splits the board's and the main view strip's URL arrays. A URL counts as local when a
 * file with its file name already sits in the documents folder; otherwise it counts as still to
 * download. Each list keeps the server's order.
 */
using System.Collections.Generic;
using System.IO;

// the notice board's and the main view strip's images (already saved ones are local) and the login notice
public class NoticeController
{
    public string[] downloadUrls;
    public string[] localUrls;
    public string[] downloadUrlsMainView;
    public string[] localUrlsMainView;
    public string notice_login;

    public void RequestNotice()
    {
        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.NOTICE, new CommonParam(onApplicationLaunched.playerController.ur_id)));
    }

    public void SetNotice(string login, string[] notice, string[] mainView)
    {
        notice_login = login;
        // Each output array is rebuilt on every call, so a second answer replaces the first rather
        // than adding to it.
        Split(notice, out downloadUrls, out localUrls);
        Split(mainView, out downloadUrlsMainView, out localUrlsMainView);
    }

    private static void Split(string[] urls, out string[] download, out string[] local)
    {
        List<string> d = new List<string>();
        List<string> l = new List<string>();
        // A null array from the server leaves both outputs as empty arrays, never null.
        if (urls != null)
        {
            foreach (string url in urls)
            {
                (File.Exists(DeviceInfo.getDocumentPath(GameUtils.getFileName(url))) ? l : d).Add(url);
            }
        }
        download = d.ToArray();
        local = l.ToArray();
    }
}
