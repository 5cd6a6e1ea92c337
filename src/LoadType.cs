// What kind of asset PrefabLoader loads.
public enum LoadType
{
    GAMEOBJECT,
    TEXTURE_2D,
}
