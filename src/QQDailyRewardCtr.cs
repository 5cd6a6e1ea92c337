using UnityEngine;

// The daily reward's controller; part 1 only drops its reference.
public class QQDailyRewardCtr : MonoBehaviour
{
}
