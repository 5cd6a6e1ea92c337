// Build-wide switches of the menu.
public class TALVENOConst
{
    // The adventure switch also offers the training and hero grounds.
    public static bool BShowTJP = true;
}
