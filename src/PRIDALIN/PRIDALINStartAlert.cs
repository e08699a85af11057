using UnityEngine;

namespace PRIDALIN
{
public class PRIDALINStartAlert
{
    public static readonly PRIDALINStartAlert Instance = new PRIDALINStartAlert();

    /// <summary>
    /// A text longer than maxSize characters shrinks in proportion, as DownloadPopUpAtStart_New
    /// shrinks the game name: x and y of its scale become maxSize / length.
    /// </summary>
    public void SetText(TextMesh textMesh, float maxSize)
    {
        float length = textMesh.text.Length;
        if (length > maxSize)
        {
            var scale = textMesh.transform.localScale;
            scale.x = scale.y = maxSize / length;
            textMesh.transform.localScale = scale;
        }
    }
}
}
