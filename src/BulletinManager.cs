/*
 * Fills a ScrollList with notice images taken from URL arrays on
 * onApplicationLaunched.noticeController, using either the main-view arrays or the ordinary ones.
 * The first SetVisible(true) starts one coroutine with two passes. The first pass downloads the
 * remote URLs and caches each good image as a PNG in the document directory. The second pass reads
 * the already-cached URLs from that directory, adding a tile for each success. Slots continue
 * across both passes, so cached tiles follow downloaded ones. Failed URLs are collected for
 * cleanDownloadCache, and only the main view gets a tap handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using JsonFx.Json;
using System;

public class BulletinManager : UIExcessBase
{
    public ScrollList list;

    private GameObject texTemp;
    private List<string> downloadErrorUrls;

    WWW www;
    bool isMainView;
    private Texture2D mKnownFailedTexture;
    private bool isFirst = true;

    void Start()
    {
    }

    /// <summary>
    /// Sets the tile size and spacing that updateScrollList reads when placing tiles, so it has to
    /// run before loading. The notice variant below changes only end spacing, motion and animation,
    /// and keeps whatever tile size is set.
    /// </summary>
    public void SetScrollListInfo() //调整信息的显示样式
    {
        list.I_Hang = 1;
        list.f_TileWidth = 12.92f;
        list.f_TileHeight = 1.7f;
        list.f_EndSpace = 0.11f;
        list.bNeedAnimation = false;
        list.b_MoveEnable = true;
    }

    public void SetScrollListInfoNotice() //调整公告的显示样式
    {
        list.f_EndSpace = 1.19f;
        list.bNeedAnimation = false;
        list.b_MoveEnable = true;
    }

    /// <summary>
    /// Loaded on first use and reused for every known-failed image.
    /// </summary>
    public Texture2D KnownFailedTex
    {
        get
        {
            if (mKnownFailedTexture == null)
            {
                mKnownFailedTexture = PrefabLoader.getPrefab("Pack/KnownFailed", LoadType.TEXTURE_2D) as Texture2D;
            }
            return mKnownFailedTexture;
        }
    }
    public override void SetVisible(bool visible)
    {
        // IsMainView must be called before this first visible call, because the choice is read
        // only when the coroutine starts; later calls only toggle visibility.
        if (visible && isFirst)
        {
            isFirst = false;
            if (list != null)
            {
                list.AllReset();
            }
            StartCoroutine(StartLoad(isMainView));
        }
        base.SetVisible(visible);
    }

    public void IsMainView(bool IsMainView)
    {
        isMainView = IsMainView;
    }

    IEnumerator StartLoad(bool IsMainView)
    {
     
        // Changing the template's material before cloning gives every tile the Diffuse shader and
        // a white tint.
        if (texTemp == null)
        texTemp = FhjLoadPrefab.GetPrefab("BulletinItemTemp");
        if (texTemp != null)
        {
            texTemp.gameObject.renderer.material.shader = Shader.Find("Diffuse");
            texTemp.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        }
      
        downloadErrorUrls = new List<string>();

        string[] downloadUrls;
        string[] localUrls;
        // Shared by both passes: it counts successful tiles minus one, so the first tile gets slot
        // 0.
        int index = -1;
        if (!IsMainView)
        {
            downloadUrls = onApplicationLaunched.noticeController.downloadUrls;
            localUrls = onApplicationLaunched.noticeController.localUrls;

        }
        else
        {
            downloadUrls = onApplicationLaunched.noticeController.downloadUrlsMainView;
            localUrls = onApplicationLaunched.noticeController.localUrlsMainView;

        }
        #region 下载后的图片
        if (downloadUrls != null)
        {
            foreach (string downloadUrl in downloadUrls)
            {

                if (!string.IsNullOrEmpty(downloadUrl))
                {
                    index++;
                    www = new WWW(downloadUrl);
                    yield return www;
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        downloadErrorUrls.Add(downloadUrl);
                        // A failed download gives its slot back, so the next success takes it.
                        index--;
                    }
                    else
                    {
                        GameObject go = Instantiate(texTemp) as GameObject;
                        Texture2D tex = www.texture;
                        if (FileUtility.isErrorImage(tex))
                        {
                            // A known-failed image keeps a tile with the fallback texture and
                            // keeps its slot, but its URL is still recorded as failed.
                            go.renderer.material.mainTexture = KnownFailedTex;
                            Destroy(tex);
                            downloadErrorUrls.Add(downloadUrl);
                        }
                        else
                        {
                            Texture oldTexture = go.renderer.material.mainTexture;
                            go.renderer.material.mainTexture = tex;
                            byte[] pngBytes = tex.EncodeToPNG();
                            try
                            {
                                // The cached file is named after the URL's file name, which is how
                                // the local pass finds it again.
                                string fileName = GameUtils.getFileName(downloadUrl);
                                string localPath = DeviceInfo.getDocumentPath(fileName);
                                File.WriteAllBytes(localPath, pngBytes);
                            }
                            catch (System.IO.IOException e)
                            {
                                // A failed write is only logged; the tile still shows the
                                // downloaded texture.
                                Debug.Log(e);
                            }
                            finally
                            {
                                // The template's original texture is released whether or not the
                                // write succeeded.
                                Resources.UnloadAsset(oldTexture);
                            }
                        }
                        updateScrollList(go, index);
                    }
                }
            }
        }
        #endregion

        #region 本地图片
        if (localUrls != null)
        {
            foreach (string localUrl in localUrls)
            {

                if (!string.IsNullOrEmpty(localUrl))
                {
                    index++;
                    string fileNameTemp = GameUtils.getFileName(localUrl);
                    string localPathTemp = DeviceInfo.getDocumentPath(fileNameTemp);

                    www = new WWW("file://" + localPathTemp);
                    yield return www;
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        downloadErrorUrls.Add(localUrl);
                        index--;
                        continue;
                    }
                    GameObject go = Instantiate(texTemp) as GameObject;
                    Texture oldTexture = go.renderer.material.mainTexture;
                    go.renderer.material.mainTexture = www.texture;
                    Resources.UnloadAsset(oldTexture);
                    updateScrollList(go, index);
                }
            }
        }
        #endregion
        // Passes the field rather than the coroutine argument; both hold the same value unless
        // IsMainView was called during loading.
        cleanDownloadCache(isMainView);
        list.CalculateAllBounds();
        list.UpdateHeight( true);


        if (IsMainView)
        {
            // Attached only after every image is processed, so taps during loading are not
            // handled; every tapped index leads to the same main-view button.
            list.myOnTapDeletate += OnClickIndex;
        }
    }

    void OnClickIndex( int index )
    {
        TALVENOPart1Controller.part1Instance.csMainView.ButtonOnClick(14);
    }

    void updateScrollList(GameObject go, int pos)
    {
        go.transform.localScale = new Vector3(list.f_TileWidth, list.f_TileHeight, 1);
        list.AddScrollItem(go);
        list.AddClipItem(go, ForMiniItween.MeshAnim.vectexIndexType_3);
        go.transform.position = list.GetPos(pos);

        list.CalculateAllBounds();
        list.UpdateHeight(true);
    }

    /// <summary>
    /// mainView selects the same lists as StartLoad. Each failed URL removes only its first match
    /// from the combined list.
    /// </summary>
    void cleanDownloadCache( bool mainView )
    {
        List<string> localUrlList = new List<string>();
        string[] downloadUrls;
        string[] localUrls;

        if (mainView)
        {
            downloadUrls = onApplicationLaunched.noticeController.downloadUrlsMainView;
            localUrls = onApplicationLaunched.noticeController.localUrlsMainView;
           
        }
        else
        { 
            downloadUrls = onApplicationLaunched.noticeController.downloadUrls;
            localUrls = onApplicationLaunched.noticeController.localUrls;
         }

        if (downloadUrls != null)
        {
            foreach (string downloadUrl in downloadUrls)
            {
                localUrlList.Add(downloadUrl);
            }
        }

        if (localUrls != null)
        {
            foreach (string localUrl in localUrls)
            {
                localUrlList.Add(localUrl);
            }
        }
        if (downloadErrorUrls != null && downloadErrorUrls.Count > 0)
        {
            foreach (string downloadErrorUrl in downloadErrorUrls)
            {
                localUrlList.Remove(downloadErrorUrl);
            }
        }
        string[] urls = localUrlList.ToArray();
    }

    void OnDestroy()
    {
        if (list != null)
        {
          MeshRenderer[] meshRender =  list.GetComponentsInChildren<MeshRenderer>();
          if (meshRender != null && meshRender.Length > 0)
          {
              foreach (MeshRenderer renderer in meshRender)
              {
                  if (renderer != null && renderer.material.mainTexture != null)
                  {
                      // Clears textures from every tile before forcing a garbage collection.
                      renderer.material.mainTexture = null;
                  }
              }
          }
        }
        System.GC.Collect();
    }
}
