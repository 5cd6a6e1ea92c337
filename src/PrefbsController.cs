using System.Collections.Generic;
using UnityEngine;

// The menu's loaded textures that are released before a battle.
public class PrefbsController : MonoBehaviour
{
    public static PrefbsController pbCtroller;

    public List<Texture2D> lst_ToGameRelease = new List<Texture2D>();

    void Awake()
    {
        pbCtroller = this;
    }
}
