// The pages of the PVP screen; the ones above Main are opened by OnPrimaryClicked.
public enum EPVPViewState
{
    Main,
    Rank,
    Shop,
    Calc,
}
