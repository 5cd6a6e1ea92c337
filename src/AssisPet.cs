// The pet a helper lends for a battle.
public class AssisPet
{
    public int petNum;
    public int lv;
}
