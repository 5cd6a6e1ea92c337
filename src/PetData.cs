// A pet row of the pet table (petData).
public class PetData
{
    public int number;
    public string name;
    public int star;
    public int hp;
    public int atk;
}
