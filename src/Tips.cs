// One row of the tips table: type 0 win, 1 lose, 2 before battle, 3 any.
public class Tips
{
    public int id;
    public int type;
    public string txt;
}
