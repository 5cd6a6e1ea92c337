using UnityEngine;

// The menu's prefab holder (part 1 keeps a reference; nothing is called on it).
public class TALVENOPrefabsManager : MonoBehaviour
{
}
