// A pet with its level, over its table row.
public class Pet
{
    public PetData data;
    public int petNum;
    public string name;
    public int lv;

    public Pet(PetData pd, int level)
    {
        data = pd;
        petNum = pd.number;
        name = pd.name;
        lv = level;
    }

    public int getGs()
    {
        return (data.hp + data.atk) * lv;
    }
}
