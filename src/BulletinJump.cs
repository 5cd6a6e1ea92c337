using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BulletinJump : MonoBehaviour {

    public ScrollList list;

    private GameObject texTemp;
    WWW www;

    bool isFirst;
    private string localPath = string.Empty;
    private Texture2D KnownFailedTex;

    private List<BulletinInfoItem> errorList;
    private Dictionary<BulletinInfoItem, byte[]> saveList;

    void Awake()
    {
        // Loaded once here and used as the tile texture for images that FileUtility flags as known
        // failures.
        KnownFailedTex = PrefabLoader.getPrefab("Pack/KnownFailed", LoadType.TEXTURE_2D) as Texture2D;
        if (texTemp == null)
        texTemp = FhjLoadPrefab.GetPrefab("BulletinItemTemp");

        if (texTemp != null)
        {
            // The template's material is set before any tile is cloned from it, so every instance
            // starts with the Diffuse shader and a white tint.
            texTemp.gameObject.renderer.material.shader = Shader.Find("Diffuse");
            texTemp.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 1f);
        }

        list.myOnTapDeletate += BulletinData.Instance.ClickItem;
        isFirst = true;
    }

    public void ShowView(List<BulletinInfoItem> _data)
    {
        // Later calls are ignored, so this component never shows a second set of entries.
        if (isFirst)
        {
            isFirst = false;
            if (list != null)
            {
                list.AllReset();
            }
            StartCoroutine(StartLoad(_data));
        }
    }

    IEnumerator StartLoad(List<BulletinInfoItem> _data)
    {
        if (_data != null && _data.Count > 0)
        {
            int index = -1;
            errorList = new List<BulletinInfoItem>();
            saveList = new Dictionary<BulletinInfoItem, byte[]>();

            foreach (var item in _data)
            {
                if (item != null)
                {
                    // index is the tile slot: it rises for each non-null entry and drops back on a
                    // load error, so the next success reuses the slot. Example: A loads, B fails,
                    // C loads gives A slot 0 and C slot 1.
                    index++;
                    GeneralDebugger.ConsoleDebug(item.picAddr);
                    www = new WWW(item.picAddr);
                    yield return www;
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        errorList.Add(item);
                        --index;
                        GeneralDebugger.ConsoleDebug(www.error + " => " + JsonFx.Json.JsonWriter.Serialize(item));
                    }
                    else
                    {
                        GameObject go = Instantiate(texTemp) as GameObject;
                        Texture oldTexture = go.renderer.material.mainTexture;
                        Texture2D tex = www.texture;

                        if (FileUtility.isErrorImage(tex))
                        {
                            // Known-failed images still get a tile, showing the fallback texture.
                            // error keeps taps off them.
                            go.renderer.material.mainTexture = KnownFailedTex;
                            item.error = true;
                            Destroy(tex);
                            
                            Resources.UnloadAsset(oldTexture);
                        }
                        else
                        {
                            go.renderer.material.mainTexture = tex;
                            Resources.UnloadAsset(oldTexture);
                            // Only remote images are queued for saving; entries that already point
                            // at a cached file are not rewritten.
                            if (!BulletinInfoItem.IsLocal(item.picAddr))
                            {
                                saveList.Add(item, tex.EncodeToPNG());
                            }
                        }
                        
                        updateScrollList(go, index);
                    }
                }
            }
            
            
            list.CalculateAllBounds();
            list.UpdateHeight(true);

            // Runs only after every load, so failures are removed in one pass. Known-failed images
            // are not in errorList, so they stay in the list and keep their tiles' slots.
            BulletinData.Instance.Filter(errorList);
            BulletinData.Instance.SavePic(saveList);
        }
    }

    void updateScrollList(GameObject go, int pos)
    {
        // Each tile is scaled to the list's tile size, registered for scrolling and clipping, and
        // placed at its slot; bounds are recomputed so the list grows as images arrive.
        go.transform.localScale = new Vector3(list.f_TileWidth, list.f_TileHeight, 1);
        list.AddScrollItem(go);
        list.AddClipItem(go, ForMiniItween.MeshAnim.vectexIndexType_3);
        go.transform.position = list.GetPos(pos);
        list.CalculateAllBounds();
        list.UpdateHeight(true);
    }

    void OnDestroy()
    {
        if (list != null)
        {
            MeshRenderer[] meshRender = list.GetComponentsInChildren<MeshRenderer>();
            if (meshRender != null && meshRender.Length > 0)
            {
                foreach (MeshRenderer renderer in meshRender)
                {
                    // Clears textures from every tile before the forced collection below.
                    if (renderer != null && renderer.material.mainTexture != null)
                    {
                        renderer.material.mainTexture = null;
                    }
                }
            }
        }
        System.GC.Collect();
    }
}
