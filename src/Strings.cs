// One row of the strings table (the fields ENString and JPString carry).
public class Strings
{
    public int id;
    public string name;
    public string txt;
}
