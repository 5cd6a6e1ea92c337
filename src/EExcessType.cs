/// <summary>
/// Two values numbered from zero: Excess is 0 and Wish is 1.
/// </summary>
public enum EExcessType
{
    Excess,
    Wish,
}
