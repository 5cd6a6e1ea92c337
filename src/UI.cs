/// <summary>
/// Sets a label's text to the StringsController string with the given id.
/// </summary>
public static class UI
{
    public static void SetLabelText(MDSQYText label, int id)
    {
        label.text = StringsController.GetString(id);
    }
}
