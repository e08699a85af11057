using System;
using UnityEngine;

namespace PRIDALIN
{
/// <summary>
/// One entry of the promotion list. The textures stay null until their URL has loaded.
/// </summary>
[Serializable]
public class PRIDALINPromotionElement
{
    public string GameName;
    public string Url;
    public string StoreURL;
    public string AdsType;
    public bool IsBanner;
    public bool IsHTMLView;

    public string ImageLogo_URL;
    public string Banner_URL;
    public string Image_URL;

    public Texture2D ImageLogo_Texture;
    public Texture2D Banner_Texture;
    public Texture2D Image_Texture;
}
}
