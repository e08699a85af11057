using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using ANMiniJSON;
using UnityEngine;

namespace PRIDALIN
{
/// <summary>
/// Fetches the promotion list once per run, shows its first image promotion, and routes taps to
/// the promotion popups while one of them owns the input.
/// </summary>
public class PRIDALINPromotionV2 : MonoBehaviour
{
    private static PRIDALINPromotionV2 instance;

    public static PRIDALINPromotionV2 Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("PRIDALINPromotionV2");
                instance = go.AddComponent<PRIDALINPromotionV2>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    /// <summary>
    /// A JSON array of objects with GameName, Url, StoreURL, AdsType, IsBanner, IsHTMLView and the
    /// image URLs ImageLogo, Banner and Image.
    /// </summary>
    public string PromotionListURL = "http://promo.example/PromotionList.json";

    public string WebViewLinkAppend = string.Empty;

    public List<PRIDALINPromotionElement> ListOfPromotionElements = new List<PRIDALINPromotionElement>();

    private bool fetchStarted;

    /// <summary>
    /// The camera of the popup that owns the input, or null while the game has it.
    /// </summary>
    private Camera interactionCamera;

    public bool IsPromotionalInputDisabled
    {
        get { return interactionCamera == null; }
    }

    /// <summary>
    /// Called on every load of the start screen; only the first call fetches.
    /// </summary>
    public void AtGameStart()
    {
        if (fetchStarted)
        {
            return;
        }
        fetchStarted = true;
        StartCoroutine(FetchPromotions());
    }

    private IEnumerator FetchPromotions()
    {
        var www = new WWW(PromotionListURL);
        yield return www;
        if (www.error != null)
        {
            yield break;
        }

        var elements = ParseList(www.text);
        if (elements == null)
        {
            yield break;
        }
        ListOfPromotionElements = elements;

        // All images download at once; each texture is stored as its download is waited for.
        var downloads = new List<KeyValuePair<WWW, Action<Texture2D>>>();
        foreach (var element in elements)
        {
            AddDownload(downloads, element.ImageLogo_URL, t => element.ImageLogo_Texture = t);
            AddDownload(downloads, element.Banner_URL, t => element.Banner_Texture = t);
            AddDownload(downloads, element.Image_URL, t => element.Image_Texture = t);
        }
        foreach (var download in downloads)
        {
            yield return download.Key;
            if (download.Key.error == null)
            {
                var texture = new Texture2D(1, 1);
                if (texture.LoadImage(download.Key.bytes))
                {
                    download.Value(texture);
                }
            }
        }

        if (PRIDALINImagePopUp.Instance == null)
        {
            yield break;
        }
        foreach (var element in elements)
        {
            if (element.Image_Texture)
            {
                PRIDALINImagePopUp.Instance.currentElement = element;
                PRIDALINImagePopUp.Instance.Show();
                break;
            }
        }
    }

    /// <summary>
    /// Null when the text is not a JSON array; entries that are not objects are skipped.
    /// </summary>
    private static List<PRIDALINPromotionElement> ParseList(string json)
    {
        var entries = Json.Deserialize(json) as List<object>;
        if (entries == null)
        {
            return null;
        }

        var elements = new List<PRIDALINPromotionElement>();
        foreach (var entry in entries)
        {
            var fields = entry as Dictionary<string, object>;
            if (fields == null)
            {
                continue;
            }
            elements.Add(new PRIDALINPromotionElement
            {
                GameName = ReadString(fields, "GameName"),
                Url = ReadString(fields, "Url"),
                StoreURL = ReadString(fields, "StoreURL"),
                AdsType = ReadString(fields, "AdsType"),
                IsBanner = ReadBool(fields, "IsBanner"),
                IsHTMLView = ReadBool(fields, "IsHTMLView"),
                ImageLogo_URL = ReadString(fields, "ImageLogo"),
                Banner_URL = ReadString(fields, "Banner"),
                Image_URL = ReadString(fields, "Image"),
            });
        }
        return elements;
    }

    /// <summary>
    /// Numbers come back as text too, so an AdsType of 3 reads "3".
    /// </summary>
    private static string ReadString(Dictionary<string, object> fields, string key)
    {
        object value;
        if (!fields.TryGetValue(key, out value) || value == null)
        {
            return string.Empty;
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Accepts true, 1, "true" and "1".
    /// </summary>
    private static bool ReadBool(Dictionary<string, object> fields, string key)
    {
        object value;
        if (!fields.TryGetValue(key, out value) || value == null)
        {
            return false;
        }
        if (value is bool)
        {
            return (bool) value;
        }
        var text = Convert.ToString(value, CultureInfo.InvariantCulture);
        return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
    }

    private static void AddDownload(List<KeyValuePair<WWW, Action<Texture2D>>> downloads, string url, Action<Texture2D> store)
    {
        if (!string.IsNullOrEmpty(url))
        {
            downloads.Add(new KeyValuePair<WWW, Action<Texture2D>>(new WWW(url), store));
        }
    }

    /// <summary>
    /// The popup seen through cam takes the input: the game's InputX goes quiet and taps on cam's
    /// colliders go to the popups.
    /// </summary>
    public void EnablePromotionalInteraction(Camera cam)
    {
        interactionCamera = cam;
        MyInput.XInput = false;
    }

    public void DisablePromotionInteraction()
    {
        interactionCamera = null;
        MyInput.XInput = true;
    }

    private void Update()
    {
        if (interactionCamera == null || !Input.GetMouseButtonDown(0))
        {
            return;
        }

        RaycastHit hit;
        if (!Physics.Raycast(interactionCamera.ScreenPointToRay(Input.mousePosition), out hit))
        {
            return;
        }

        var clickedOn = hit.collider.name;
        if (clickedOn == "PRIDALINImagePopup_ImageBG")
        {
            PRIDALINImagePopUp.Instance.Action();
        }
        else if (clickedOn == "PRIDALINImagePopup_CloseButton")
        {
            PRIDALINImagePopUp.Instance.Close();
        }
        else if (clickedOn.StartsWith("MorePop_Action"))
        {
            PRIDALINMorePopUp.Instance.ProcessInteraction(clickedOn);
        }
        else if (clickedOn == "MorePop_Close")
        {
            PRIDALINMorePopUp.Instance.Close();
        }
    }

    /// <summary>
    /// A bare package name becomes its store page, as DownloadPopUpAtStart_New does; a link that
    /// already has a scheme stays as it is.
    /// </summary>
    public string ProcessLink(string link)
    {
        if (string.IsNullOrEmpty(link) || link.Contains("://"))
        {
            return link;
        }
        return "market://details?id=" + link;
    }

    public void ShowInWebView_Pub(string url)
    {
        PRIDALINAndroidNativeBridge.Instance.ShowInWebView(url);
    }
}
}
