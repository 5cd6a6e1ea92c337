using UnityEngine;

// Mesh animation helper of the tweens; MeshAnim names which vertices of a tile's quad a clip moves.
public class ForMiniItween : MonoBehaviour
{
    public enum MeshAnim { vectexIndexType_3 }
}
