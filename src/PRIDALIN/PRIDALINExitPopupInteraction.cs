/*
 * Tracks, in one static flag shared by every caller, whether the home view is currently showing.
 */
namespace PRIDALIN
{
public static class PRIDALINExitPopupInteraction
{
    public static bool IsHomeViewShowing;

    public static void HomeViewStarted()
    {
        IsHomeViewShowing = true;
    }

    public static void HomeViewEnded()
    {
        IsHomeViewShowing = false;
    }
}
}
