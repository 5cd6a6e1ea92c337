using UnityEngine;

// The launch component; InstanceOnceEN and InstanceOnceJP are its English and Japanese builds.
public class InstanceOnce : MonoBehaviour
{
}
