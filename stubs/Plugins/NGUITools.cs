// Stands in for NGUI's NGUITools: only SetActive, which activates or deactivates the object.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
