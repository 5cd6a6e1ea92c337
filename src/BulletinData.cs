/*
 * Holds the process-wide list of bulletin entries and acts on it. Entries arrive through AddInfo,
 * which points them at an already-cached local image when one exists. After the images are loaded,
 * Filter drops entries whose image failed, and SavePic writes fresh downloads to the document
 * directory and repoints those entries to the file. ClickItem maps a tapped list index back to an
 * entry and opens its link or navigates to the screen its jump type names. All callers share the
 * same Instance, created lazily on first access.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class BulletinData
{
    private static BulletinData _instance = null;
    public static BulletinData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BulletinData();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Stays null until AddInfo receives its first non-null entry, so HasData reports that rather
    /// than a non-empty list.
    /// </summary>
    public List<BulletinInfoItem> data { get; protected set; }

    public bool HasData
    {
        get { return data != null; }
    }

    public bool AddInfo(BulletinInfoItem _info)
    {
        if (_info != null)
        {
            // 本地有图片
            if (checkExist(BulletinInfoItem.LocalPath(_info.picAddr)))
            {
                _info.picAddr = BulletinInfoItem.ToLocalUrl(_info.picAddr);
            }

            if (data == null)
            {
                data = new List<BulletinInfoItem>();
            }
            // Entries with no image address are dropped. Contains compares by reference because
            // BulletinInfoItem does not override Equals, so only the same object is rejected as a
            // duplicate. True is returned only when the entry was added.
            if (!string.IsNullOrEmpty(_info.picAddr) && !data.Contains(_info))
            {
                data.Add(_info);
                return true;
            }
        }
        return false;
    }

    private bool checkExist(string fullPath)
    {
        return !string.IsNullOrEmpty(fullPath) 
            && File.Exists(fullPath);
    }

    public void Filter(List<BulletinInfoItem> errorList)
    {
        if (errorList != null && errorList.Count > 0)
        {
            foreach (var info in errorList)
            {
                // Remove takes out the first matching object and leaves the remaining entries in
                // their original order.
                data.Remove(info);
            }
        }
    }

    public void SavePic(Dictionary<BulletinInfoItem, byte[]> saveList)
    {
        if (saveList != null && saveList.Count > 0)
        {
            foreach (var _info in saveList)
            {
                if (_info.Key != null && _info.Value != null)
                {
                    var picAddr = _info.Key.picAddr;
                    // Entries already on disk are skipped. Otherwise the file is named after the
                    // URL's file name, and the address is switched only after the write succeeds,
                    // so a failed write leaves the remote URL in place.
                    if (!BulletinInfoItem.IsLocal(picAddr))
                    {
                        try
                        {
                            File.WriteAllBytes(BulletinInfoItem.LocalPath(picAddr), _info.Value);
                            _info.Key.picAddr = BulletinInfoItem.ToLocalUrl(picAddr);
                        }
                        catch (System.IO.IOException e)
                        {
                            // Only IOException is caught and logged; other exceptions from the
                            // write propagate out of the loop.
                            Debug.Log(e);
                        }
                    }
                }
            }
        }
    }

    public void ClickItem(int index)
    {
        // Only the upper bound is checked; entries the loader flagged with error take no action.
        if (data.Count > index)
        {
            BulletinInfoItem info = data[index];
            GeneralDebugger.ConsoleDebug(index + " => " + JsonFx.Json.JsonWriter.Serialize(info));
            if (info.error)
            {
                return;
            }
            // Each jump type maps to a fixed navigation call; a value with no case, such as an
            // unlisted integer cast from the response, does nothing.
            switch (info.type)
            {
                case EBulletinJumpType.Link:
                    Application.OpenURL(info.address);
                    break;
                case EBulletinJumpType.AdventureDungeon:
                    TALVENOPart1Controller.part1Instance.BulletinJumpWith(4);
                    break;
                case EBulletinJumpType.LimitDungeon:
                    TALVENOPart1Controller.part1Instance.BulletinJumpWith(6);
                    break;
                case EBulletinJumpType.PetMain:
                    SQYUIController.uiCtrlInstance.OnBtnPartWithIndex(1);
                    break;
                case EBulletinJumpType.PVPRank:
                    TALVENOPart1Controller.part1Instance.BulletinJumpToPVP(EPVPViewState.Rank);
                    break;
                case EBulletinJumpType.PVPShop:
                    TALVENOPart1Controller.part1Instance.BulletinJumpToPVP(EPVPViewState.Shop);
                    break;
                case EBulletinJumpType.RankMain:
                    TALVENOPart1Controller.part1Instance.BulletinJumpWith(12);
                    break;
                case EBulletinJumpType.Shop:
                    SQYUIController.uiCtrlInstance.ViewToShop(-1);
                    break;
                case EBulletinJumpType.StoneShop:
                    SQYUIController.uiCtrlInstance.ViewToShop(0);
                    break;
                case EBulletinJumpType.Egg:
                    SQYUIController.uiCtrlInstance.ViewToEgg(-1);
                    break;
                case EBulletinJumpType.SoulShop:
                    SQYUIController.uiCtrlInstance.ViewToEgg(4);
                    break;
                case EBulletinJumpType.Friend:
                    SQYUIController.uiCtrlInstance.ViewToFriend();
                    break;
                case EBulletinJumpType.Other:
                    SQYUIController.uiCtrlInstance.ViewToPartOther();
                    break;
                default: break;
            }
        }
    }
}
