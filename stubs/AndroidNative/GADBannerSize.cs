// Stand-in for the AndroidNative plug-in's AdMob banner sizes (the two the game asks for).
public enum GADBannerSize
{
    SMART_BANNER,
    MEDIUM_RECTANGLE
}
