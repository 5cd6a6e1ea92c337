using UnityEngine;

// A model sprite that shows one of its meshes (the children of the object) by index.
public class SQYFBXSprite : MonoBehaviour
{
    public void SetMeshWithIndex(int index)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
