// Another player as a helper: isFriend 1 a friend, 2 a stranger who may be added.
public class Player
{
    public int id;
    public string name;
    public int level;
    public int isFriend;
    public AssisPet assisPet;
}
