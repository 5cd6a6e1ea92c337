// A pet's page in the pet book (PetInfo table).
public class PetIllustrationsData
{
    public int number;
    public string describe;
}
