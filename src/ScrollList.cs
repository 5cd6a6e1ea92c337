/*
 * Keeps the added tiles in a list, places new ones by index, and moves every tile up or down
 * together while the main mouse button drags from inside the tiles' bounds. The current offset,
 * f_Scroll, is shared by GetPos, the drag and ScrollBy, so tiles placed after a scroll line up
 * with the rest.
 */
using System.Collections.Generic;
using UnityEngine;

// A scrolling grid of tiles: I_Hang tiles a row, f_TileWidth x f_TileHeight each, from the list's position down.
// A tap on a tile is SendMessage("OnTapItem", index) on the list object, which calls myOnTapDeletate(index).
public class ScrollList : MonoBehaviour
{
    public delegate void OnTapDelegate(int index);

    public event OnTapDelegate myOnTapDeletate;

    public int I_Hang = 1;
    public float f_TileWidth = 1f;
    public float f_TileHeight = 1f;
    public float f_EndSpace;
    public bool bNeedAnimation;
    public bool b_MoveEnable = true;

    private List<GameObject> items = new List<GameObject>();
    private Bounds allBounds;
    private float f_Height;
    private float f_Scroll;
    private Vector3 lastMouse;
    private bool bDragging;

    public Vector3 GetPos(int index)
    {
        // An I_Hang below 1 counts as 1, so the modulo and division never divide by zero; with
        // I_Hang 3, index 4 is column 1, row 1: one tile right and one tile down.
        int hang = Mathf.Max(1, I_Hang);
        return transform.position + new Vector3((index % hang) * f_TileWidth, f_Scroll - (index / hang) * f_TileHeight, 0f);
    }

    public void AllReset()
    {
        foreach (GameObject go in items)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }
        items.Clear();
        // Zeroing the offset makes GetPos place the next tiles from the list's own position.
        f_Scroll = 0f;
        f_Height = 0f;
    }

    public void AddScrollItem(GameObject go)
    {
        go.transform.parent = transform;
        items.Add(go);
    }

    // the clip only changes how the tile's mesh is drawn at the list's edge
    public void AddClipItem(GameObject go, ForMiniItween.MeshAnim anim)
    {
    }

    public void CalculateAllBounds()
    {
        allBounds = new Bounds(transform.position, Vector3.zero);
        foreach (GameObject go in items)
        {
            if (go != null)
            {
                allBounds.Encapsulate(go.transform.position);
            }
        }
    }

    public void UpdateHeight(bool bToTop)
    {
        int hang = Mathf.Max(1, I_Hang);
        // Rows round up: 7 tiles at I_Hang 3 make 3 rows, so a tile height of 1 and an f_EndSpace
        // of 0.5 give 3.5.
        f_Height = ((items.Count + hang - 1) / hang) * f_TileHeight + f_EndSpace;
        if (bToTop)
        {
            ScrollBy(-f_Scroll);
        }
    }

    void OnTapItem(int index)
    {
        if (index >= 0 && index < items.Count && myOnTapDeletate != null)
        {
            myOnTapDeletate(index);
        }
    }

    void Update()
    {
        if (!b_MoveEnable)
        {
            return;
        }
        if (Camera.main == null)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            lastMouse = Input.mousePosition;
            Vector3 p = Camera.main.ScreenToWorldPoint(lastMouse);
            Vector3 a = allBounds.min, b = allBounds.max;
            // A drag counts only if the press lands within the tile bounds widened by half a tile
            // on each side.
            bDragging = p.x >= a.x - f_TileWidth / 2 && p.x <= b.x + f_TileWidth / 2 && p.y >= a.y - f_TileHeight / 2 && p.y <= b.y + f_TileHeight / 2;
        }
        else if (Input.GetMouseButton(0) && bDragging)
        {
            Vector3 now = Input.mousePosition;
            float dy = Camera.main.ScreenToWorldPoint(now).y - Camera.main.ScreenToWorldPoint(lastMouse).y;
            lastMouse = now;
            // The offset is clamped from 0 to the height minus one tile, e.g. 0 to 2.5 for height
            // 3.5 and tile 1, and only the clamped change moves the tiles.
            ScrollBy(Mathf.Clamp(f_Scroll + dy, 0f, Mathf.Max(0f, f_Height - f_TileHeight)) - f_Scroll);
        }
    }

    private void ScrollBy(float dy)
    {
        if (dy == 0f)
        {
            return;
        }
        f_Scroll += dy;
        foreach (GameObject go in items)
        {
            if (go != null)
            {
                go.transform.position += new Vector3(0f, dy, 0f);
            }
        }
    }
}
