/*
 * Builds and runs a scrolling pop-up of promotion elements taken from PRIDALINPromotionV2. Banner
 * elements cycle with a blended transition in an upper strip, and icon elements fill two-per-row
 * cards cloned from a template row. Show filters the elements, sizes the rows and scroll limits,
 * fills the cards and slides the panel in. Drag input scrolls the content with elastic edges, and
 * Close slides the panel out and restores banner ads. Clicks arrive as object names through
 * ProcessInteraction, which opens the linked store address.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
/// <summary>
/// Wraps one icon card of a row: its root transform plus the icon renderer, title text and download
/// button found under it.
/// </summary>
[Serializable]
public class PopupIconElements
{
    public Transform Button;
    public Renderer GameIcon;
    public TextMesh GameTitle;
    public Transform mainTransform;

    public PopupIconElements()
    {
    }

    /// <summary>
    /// Expects children named GameDownload, GameIcon (with a renderer) and GameTitle (with a
    /// TextMesh) under t; a missing GameIcon or GameTitle child throws here.
    /// </summary>
    public PopupIconElements(Transform t)
    {
        mainTransform = t;
        Button = t.FindChild("GameDownload");
        GameIcon = t.FindChild("GameIcon").renderer;
        GameTitle = t.FindChild("GameTitle").GetComponent<TextMesh>();
    }

    public void Set(PRIDALINPromotionElement element)
    {
        // A null element hides the card; Show uses this for the spare slot when the item count is
        // odd, or when rows kept from an earlier, larger list outnumber the items.
        if (element == null)
        {
            mainTransform.gameObject.SetActive(false);
            return;
        }

        mainTransform.gameObject.SetActive(true);

        // The store URL is stored after a '$' in the object name so ProcessInteraction can recover
        // it from the clicked name alone.
        mainTransform.name = "MorePop_Action_IconElements$" + element.StoreURL;
        GameTitle.text = element.GameName;

        PRIDALINStartAlert.Instance.SetText(GameTitle, PRIDALINMorePopUp.Instance.MaxMessageSize);

        // A new material is made on each call and assigned as the shared material, so each card
        // holds its own texture.
        var mat = new Material(Shader.Find("Unlit/Transparent"));
        mat.mainTexture = element.ImageLogo_Texture;
        mat.name = Button.name;
        GameIcon.sharedMaterial = mat;
    }
}

public class PRIDALINMorePopUp : MonoBehaviour
{
    public float MaxMessageSize;

    public TextMesh Message;

    // Singleton Class
    public static PRIDALINMorePopUp Instance;

    /// <summary>
    /// False while an open or close animation runs; Close and ProcessInteraction ignore input until
    /// it becomes true again.
    /// </summary>
    private bool canInteract;

    private Camera ThisCamera;
    private Transform ContentParent, CommonParent;

    /// <summary>
    /// StartMousePos holds the previous frame's pointer position in screen-normalized units (0 to
    /// 1); TargetOfScroll is where ContentParent eases toward; ValidateScroll turns true on release
    /// and triggers snapping back inside the limits.
    /// </summary>
    private Vector2 StartMousePos;
    private Vector3 TargetOfScroll;
    private bool ValidateScroll;

    private PopupIconElements[] popIconElements;
    public TextMesh PopUpTitle;

    private GameObject HorizontalElementsPrefab;

    public PRIDALINMorePopUp.OnPRIDALINPopUpScreenClosed onPRIDALINPopUpScreenClosed;

    #region Drawing Area
    private void OnDrawGizmos()
    {
    }
    #endregion

    /// <summary>
    /// Hiding also tells PRIDALINPromotionV2 to drop promotional interaction before the object is
    /// deactivated.
    /// </summary>
    private void SetActive(bool active)
    {
        if (!active)
        {
            PRIDALINPromotionV2.Instance.DisablePromotionInteraction();
        }
        gameObject.SetActive(active);
    }

    /// <summary>
    /// Caches the inverse screen sizes that Update uses to normalize pointer coordinates; Start
    /// calls this just before hiding the object, so it runs before any Update.
    /// </summary>
    private void Init()
    {
        ScreenWidthInverse = 1.0f/Screen.width;
        ScreenHeightInverse = 1.0f/Screen.height;

        ThisCamera = transform.FindChild("Camera_PRIDALINMore").camera;

        CommonParent = transform.FindChild("CommonParent");
        ContentParent = CommonParent.FindChild("ContentParent");

        TargetOfScroll = ContentParent.localPosition;
    }

    private void LateUpdate()
    {
        for (var i = 0; i < HorizontalElementsCreated.Count; i++)
        {
            var tr = HorizontalElementsCreated[i].transform;
            // Rows whose position in CommonParent space rises above this fixed y are deactivated,
            // and reactivated once they scroll back below it.
            if (CommonParent.InverseTransformPoint(tr.position).y
                >
                3.240229f)
            {
                if (HorizontalElementsCreated[i].activeInHierarchy)
                {
                    HorizontalElementsCreated[i].SetActive(false);
                }
            }
            else
            {
                if (!HorizontalElementsCreated[i].activeInHierarchy)
                {
                    HorizontalElementsCreated[i].SetActive(true);
                }
            }
        }
    }

    private float ScreenWidthInverse = -1.0f;
    private float ScreenHeightInverse = -1.0f;

    private float ScrollSpeed = 10;

    /// <summary>
    /// TargetOfScroll.y is held between maxScroll as its lower bound and minScroll as its upper
    /// bound; Show recomputes minScroll from the row count.
    /// </summary>
    public float minScroll = 50.0f;
    public float maxScroll = 1.848677f;
    /// <summary>
    /// Vertical offset between rows; being negative, each cloned row sits 1.429924 units below the
    /// previous one.
    /// </summary>
    private float Step = -1.429924f;

    private List<GameObject> HorizontalElementsCreated = new List<GameObject>();

    private void Update()
    {
        // Release is checked before press; on the press frame GetMouseButton is also true, but
        // StartMousePos was just set, so that frame's drag delta is zero.
        if (Input.GetMouseButtonUp(0))
        {
            ValidateScroll = true;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            StartMousePos = Input.mousePosition;
            StartMousePos.x *= ScreenWidthInverse;
            StartMousePos.y *= ScreenHeightInverse;
        }
        if (Input.GetMouseButton(0))
        {
            ValidateScroll = false;

            var currMousePos = (Vector2)Input.mousePosition;
            currMousePos.x *= ScreenWidthInverse;
            currMousePos.y *= ScreenHeightInverse;

            // The delta is a fraction of screen height, so dragging across half the screen adds
            // 0.5 × ScrollSpeed = 5 units before damping.
            var diffPos = currMousePos.y - StartMousePos.y;
            StartMousePos = currMousePos;

            // Past either limit, movement is damped by 1/(1 + 3 × overshoot): being 1 unit below
            // maxScroll gives coef 0.25, which makes the edges feel elastic.
            var coef = 1f;
            if (TargetOfScroll.y < maxScroll)
            {
                coef = 1.0f/(1 + Mathf.Abs(TargetOfScroll.y - maxScroll)*3);
            }
            else if (TargetOfScroll.y > minScroll)
            {
                coef = 1.0f/(1 + Mathf.Abs(TargetOfScroll.y - minScroll)*3);
            }

            TargetOfScroll.y += diffPos*ScrollSpeed*coef;
        }

        // After release the target snaps to the nearest violated limit, and the lerp below eases
        // the content back.
        if (ValidateScroll)
        {
            if (TargetOfScroll.y < maxScroll)
            {
                TargetOfScroll.y = maxScroll;
            }
            else if (TargetOfScroll.y > minScroll)
            {
                TargetOfScroll.y = minScroll;
            }
        }


        // Each frame moves Time.deltaTime × 10 of the remaining distance, roughly a sixth at 60
        // frames per second.
        ContentParent.localPosition = Vector3.Lerp(ContentParent.localPosition, TargetOfScroll, Time.deltaTime*10);
    }

    /// <summary>
    /// Rows are only ever added: if enough rows already exist, the old rows and card array are
    /// kept; otherwise all rows are destroyed and number fresh ones are cloned with two cards each.
    /// </summary>
    private void CreateScroll(int number)
    {
        if (HorizontalElementsCreated.Count >= number)
        {
            return;
        }
        popIconElements = null;
        GC.Collect();
        popIconElements = new PopupIconElements[number*2];

        for (var i = 0; i < HorizontalElementsCreated.Count; i++)
        {
            Destroy(HorizontalElementsCreated[i]);
        }
        HorizontalElementsCreated.Clear();

        // The template row is found once and hidden after cloning; clones are parented beside it
        // under ContentParent, each offset by Step × i.
        if (!HorizontalElementsPrefab)
        {
            HorizontalElementsPrefab = transform.FindChild("CommonParent").FindChild("ContentParent").FindChild("HorizontalElements").gameObject;
        }
        var counter = 0;
        for (var i = 0; i < number; i++)
        {
            var go = (GameObject) Instantiate(HorizontalElementsPrefab);
            go.transform.parent = HorizontalElementsPrefab.transform.parent;
            go.name = HorizontalElementsPrefab.name + "_" + i;
            go.transform.localPosition = HorizontalElementsPrefab.transform.localPosition + Vector3.up*Step*i;
            go.SetActive(true);

            HorizontalElementsCreated.Add(go);

            // Each row contributes its Content_1 and Content_2 children, so a card's index is 2 ×
            // row + column.
            for (var j = 0; j < 2; j++)
            {
                var tr = go.transform.FindChild("Content_" + (j + 1));
                popIconElements[counter] = new PopupIconElements(tr);
                counter++;
            }
        }

        HorizontalElementsPrefab.SetActive(false);

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// A second instance destroys itself; the first survives scene loads and stays hidden until
    /// Show.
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

        PopUpTitle.text = " Enjoy bririVo's Games";

        DontDestroyOnLoad(gameObject);

        Init();
        SetActive(false);
    }

    public List<PRIDALINPromotionElement> BannerElements = new List<PRIDALINPromotionElement>();
    public List<PRIDALINPromotionElement> ItemElements = new List<PRIDALINPromotionElement>();

    private Material MorePopup_UpperBanner;

    /// <summary>
    /// Cycles banner textures on the shared upper-banner material: _Factor ramps from 0 to 1 over
    /// one second to blend _From into _Target. Each banner is then held four seconds before
    /// BannerCounter advances modulo the banner count.
    /// </summary>
    private IEnumerator AnimateBannerElements()
    {
        if (!MorePopup_UpperBanner)
        {
            MorePopup_UpperBanner = transform.FindChild("CommonParent").FindChild("MorePop_Action_UpperBanner").renderer.sharedMaterial;
        }

        // The loop ends once the pop-up is deactivated or no banners remain.
        while (gameObject.activeInHierarchy && BannerElements.Count > 0)
        {
            MorePopup_UpperBanner.SetFloat("_Factor", 0);

            // With no _From texture yet, the first banner appears without a blend; because the
            // material is shared, the textures persist after closing, so a later opening blends
            // from the last banner shown.
            if (!MorePopup_UpperBanner.GetTexture("_From"))
            {
                MorePopup_UpperBanner.SetTexture("_From", BannerElements[BannerCounter].Banner_Texture);
                MorePopup_UpperBanner.SetTexture("_Target", BannerElements[BannerCounter].Banner_Texture);
            }
            else
            {
                var LastTexture = (Texture2D)MorePopup_UpperBanner.GetTexture("_Target");
                MorePopup_UpperBanner.SetTexture("_From", LastTexture);
                MorePopup_UpperBanner.SetTexture("_Target", BannerElements[BannerCounter].Banner_Texture);

                var timeStarted = Time.time;
                var diff = 0f;
                while ((diff = Time.time - timeStarted) < 1)
                {
                    MorePopup_UpperBanner.SetFloat("_Factor", diff);
                    yield return new WaitForEndOfFrame();
                }
            }

            yield return new WaitForSeconds(4);


            BannerCounter++;
            BannerCounter = BannerCounter%BannerElements.Count;
        }
    }

    /// <summary>
    /// Index of the banner on display; ProcessInteraction uses it to pick the link a banner click
    /// opens.
    /// </summary>
    private int BannerCounter = 0;

    private void ShowInWebView(PRIDALINPromotionElement element)
    {
        var url = element.Url;
        PRIDALINPromotionV2.Instance.ShowInWebView_Pub(url + PRIDALINPromotionV2.Instance.WebViewLinkAppend);
        GC.Collect();
    }

    /// <summary>
    /// Returns true only when IsPromotionalInputDisabled is set and at least one banner and one
    /// icon element qualify; otherwise nothing is shown.
    /// </summary>
    public bool Show()
    {
        if (PRIDALINPromotionV2.Instance.IsPromotionalInputDisabled)
        {
            BannerElements.Clear();
            ItemElements.Clear();
            BannerCounter = 0;

            for (var i = 0; i < PRIDALINPromotionV2.Instance.ListOfPromotionElements.Count; i++)
            {
                var element = PRIDALINPromotionV2.Instance.ListOfPromotionElements[i];
                // Banners need IsBanner plus a loaded banner texture; one element can be both a
                // banner and an icon.
                if (element.IsBanner && element.Banner_Texture)
                {
                    BannerElements.Add(element);
                }
                // Only type "3" elements with a loaded logo and no HTML view become icons.
                if (element.AdsType == "3")
                {
                    if(element.ImageLogo_Texture)
                    {
                        if (element.IsHTMLView)
                        {
                            continue;
                        }
                        ItemElements.Add(element);
                    }
                }
            }

            if (BannerElements.Count > 0 && ItemElements.Count > 0)
            {
                // The object is activated before the coroutine starts, since Unity cannot start
                // coroutines on an inactive GameObject.
                PRIDALINPromotionV2.Instance.EnablePromotionalInteraction(ThisCamera);
                SetActive(true);
                StartCoroutine(AnimateBannerElements());
                var number = ItemElements.Count;
                // Two icons per row, rounded up: 7 items give 3 + 1 = 4 rows and 8 cards, with the
                // last card hidden by Set(null).
                number = number/2 + number%2;
                CreateScroll(number);
                for (var i = 0; i < popIconElements.Length; i++)
                {
                    if (i < ItemElements.Count)
                    {
                        popIconElements[i].Set(ItemElements[i]);
                    }
                    else
                    {
                        popIconElements[i].Set(null);
                    }
                }

                // Up to five rows fit without scrolling; each extra row raises the upper limit by
                // one row spacing, so 7 rows give minScroll = 1.848677 + 2 × 1.429924 = 4.708525.
                if (number - 5 > 0)
                {
                    minScroll = maxScroll + (number - 5)*-1*Step;
                }
                else
                {
                    minScroll = maxScroll;
                }

                // Banner ads stay hidden while the pop-up is open and are requested again in
                // CloseActual.
                PRIDALINAdManager.ShowAds(false);
                StartCoroutine(AnimateToOpen());
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// CommonParent slides up from below into place, while each row animates from the template's
    /// position pushed back 0.5 × i along z to its own position; input stays blocked for two
    /// seconds.
    /// </summary>
    private IEnumerator AnimateToOpen()
    {
        canInteract = false;
        PRIDALINSmoothAnimation.Instance.Animate(CommonParent, new Vector3(0, -10.9739f, 0.8257318f),
                                            new Vector3(0, -0.1203156f, 0.8257318f), 10);

        var i = 0;

        while (i < HorizontalElementsCreated.Count)
        {
            PRIDALINSmoothAnimation.Instance.Animate(HorizontalElementsCreated[i].transform,
                                                HorizontalElementsPrefab.transform.localPosition + Vector3.forward*i*0.5f,
                                                HorizontalElementsCreated[i].transform.localPosition,
                                                10, 0.5f + 0.1f*i);
            i++;
        }
        yield return new WaitForSeconds(2f);
        canInteract = true;
    }

    /// <summary>
    /// Resets the scroll to its top position at once, so the next opening starts there.
    /// </summary>
    public void Close()
    {
        if (canInteract)
        {
            TargetOfScroll.y = maxScroll;
            ContentParent.localPosition = TargetOfScroll;
            StartCoroutine(CloseActual());
        }
    }

    /// <summary>
    /// Reverses the opening slide, then after one second hides the pop-up, invokes
    /// onPRIDALINPopUpScreenClosed if set, and asks the ad manager to show banner ads again.
    /// </summary>
    private IEnumerator CloseActual()
    {
        canInteract = false;
        PRIDALINSmoothAnimation.Instance.Animate(CommonParent, new Vector3(0, -0.1203156f, 0.8257318f),
                                            new Vector3(0, -10.9739f, 0.8257318f), 10);
        yield return new WaitForSeconds(1f);
        canInteract = true;

        if (canInteract)
        {
            SetActive(false);
        }

        if (onPRIDALINPopUpScreenClosed != null)
        {
            onPRIDALINPopUpScreenClosed();
        }

        PRIDALINAdManager.ShowAds(true);
    }

    /// <summary>
    /// clickedOn is the name of the clicked object; icon names carry their store URL after '$', as
    /// set by PopupIconElements.Set.
    /// </summary>
    public void ProcessInteraction(string clickedOn)
    {
        if (!canInteract)
        {
            return;
        }

        if (clickedOn == "MorePop_Action_UpperBanner")
        {
            var link = PRIDALINPromotionV2.Instance.ProcessLink(BannerElements[BannerCounter].StoreURL);
            Application.OpenURL(link);
        }
        else if (clickedOn.Contains("MorePop_Action_IconElements"))
        {
            try
            {
                // A name without '$' makes this index past the split array; the catch then ends
                // the click without opening anything.
                var link = clickedOn.Split('$')[1];
                link = PRIDALINPromotionV2.Instance.ProcessLink(link);
                Application.OpenURL(link);
            }
            catch (Exception e)
            {
            }
        }
    }

    public delegate void OnPRIDALINPopUpScreenClosed();
}
}
