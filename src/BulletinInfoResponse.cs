/// <summary>
/// Turns a bulletin server response into entries: handleResponse copies each non-null
/// BulletinInfoItemData into a new BulletinInfoItem (tc as image address, lty cast to the jump
/// type, tl as link) and passes it to BulletinData.AddInfo.
/// </summary>
public class BulletinInfoItemData
{
    public string tc;

    public int lty;

    public string tl;
}

public class BulletinInfoResponse: Response
{
    public BulletinInfoItemData[] data;

    public override void handleResponse()
    {
        if (data != null && data.Length > 0)
        {
            foreach (var bi in data)
            {
                if (bi != null)
                {
                    BulletinInfoItem info = new BulletinInfoItem();
                    info.picAddr = bi.tc;
                    info.type = (EBulletinJumpType)bi.lty;
                    info.address = bi.tl;

                    BulletinData.Instance.AddInfo(info);
                }
            }
        }
    }
}
