// A main task of the day (text_MainTask table) and how far the player is with it.
public class MainTaskUI
{
    public int id;
    public string name;
    public string describe;
    public int totalProgress;
}
