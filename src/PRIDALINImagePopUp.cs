/*
 * Shows one promotion element, assigned to currentElement beforehand, as a scaled image pop-up
 * that survives scene loads. Show sends HTML elements to the web view instead; otherwise it
 * activates the pop-up and runs ShowActual, which fits the image to the screen and slides it in.
 * Action opens the store link and closes, and ActualClose slides the panel away and hides it.
 */
using System;
using System.Collections;
using PRIDALIN;
using UnityEngine;

public class PRIDALINImagePopUp : MonoBehaviour
{
    // Singleton Class
    public static PRIDALINImagePopUp Instance;

    /// <summary>
    /// False during the slide-in and slide-out, so Close is ignored until an animation finishes.
    /// </summary>
    private bool canInteract = true;

    private Material ImageBGMaterial;

    private Camera ThisCamera;

    private Transform CommonParent, PRIDALINImagePopup_CloseButton, ImageBG;


    [HideInInspector] public PRIDALINPromotionElement currentElement;

    /// <summary>
    /// The first instance keeps itself across scenes, creates the image material and hides itself
    /// until Show; later instances destroy themselves.
    /// </summary>
    private void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Resources.UnloadUnusedAssets();

        DontDestroyOnLoad(gameObject);

        ThisCamera = transform.FindChild("PRIDALINImagePopup_Camera").camera;

        CommonParent = transform.FindChild("CommonParent");
        ImageBG = CommonParent.FindChild("PRIDALINImagePopup_ImageBG");
        PRIDALINImagePopup_CloseButton = CommonParent.FindChild("PRIDALINImagePopup_CloseButton");

        ImageBGMaterial = new Material(Shader.Find("Unlit/Transparent"));
        ImageBG.renderer.sharedMaterial = ImageBGMaterial;

        gameObject.SetActive(false);
    }

    public void Init()
    {
    }

    public void Show()
    {
        // Nothing happens unless IsPromotionalInputDisabled is set and currentElement is assigned;
        // an element with neither HTML view nor loaded image is ignored.
        if (PRIDALINPromotionV2.Instance.IsPromotionalInputDisabled && currentElement != null)
        {
            if (currentElement.IsHTMLView)
            {
                var url = currentElement.Url;
                PRIDALINPromotionV2.Instance.ShowInWebView_Pub(url + PRIDALINPromotionV2.Instance.WebViewLinkAppend);
                GC.Collect();
            }
            else if (currentElement.Image_Texture)
            {
                PRIDALINPromotionV2.Instance.EnablePromotionalInteraction(ThisCamera);
                gameObject.SetActive(true);
                StartCoroutine(ShowActual());
            }
        }
    }

    private IEnumerator ShowActual()
    {
        ImageBGMaterial.mainTexture = currentElement.Image_Texture;

        // Grows the image from height 1 while keeping its aspect ratio, stopping before height
        // passes 9.5 or width passes 95% of the screen-aspect width. A 200×100 image on a 16:9
        // screen (maxWidth 16.89) ends at 16.8 by 8.4.
        var height = 1f;
        var width = (float) currentElement.Image_Texture.width / currentElement.Image_Texture.height;
        var tempH = height;
        var tempW = width;

        var maxWidth = 10 * ((float) Screen.width / Screen.height) * 0.95f;
        const float maxHeight = 9.5f;
        const float hstep = 0.1f;
        var wstep = 0.1f * width;

        do
        {
            height = tempH;
            width = tempW;

            tempH += hstep;
            tempW += wstep;
        } while (tempH < maxHeight && tempW < maxWidth);
        ImageBG.localScale = new Vector3(width, height, 1);

        // Places the close button inside the top-right corner, inset by its own scale.
        PRIDALINImagePopup_CloseButton.localPosition = new Vector3(width*0.5f - PRIDALINImagePopup_CloseButton.localScale.x,
                                                              height*0.5f - PRIDALINImagePopup_CloseButton.localScale.y,
                                                              PRIDALINImagePopup_CloseButton.localPosition.z);

        canInteract = false;

        PRIDALINSmoothAnimation.Instance.Animate(CommonParent,
                                            new Vector3(0, 15f, -1.651632f),
                                            new Vector3(0, 0, -1.651632f),
                                            10);
        yield return new WaitForSeconds(1f);
        canInteract = true;
    }

    /// <summary>
    /// The link opens even during an animation; Close then does nothing.
    /// </summary>
    public void Action()
    {
        var link = PRIDALINPromotionV2.Instance.ProcessLink(currentElement.StoreURL);
        Application.OpenURL(link);
        Close();
    }

    public void Close()
    {
        if (canInteract)
        {
            StartCoroutine(ActualClose());
        }
    }

    /// <summary>
    /// Releases promotional interaction only after the slide-out, then hides the object.
    /// </summary>
    private IEnumerator ActualClose()
    {
        canInteract = false;
        PRIDALINSmoothAnimation.Instance.Animate(CommonParent,
                                            new Vector3(0, 0, -1.651632f),
                                            new Vector3(0, 15f, -1.651632f),
                                            10);
        yield return new WaitForSeconds(1f);
        canInteract = true;
        PRIDALINPromotionV2.Instance.DisablePromotionInteraction();
        gameObject.SetActive(false);
    }
}
