// Stand-in for the AndroidNative plug-in's share gate: share intents are recorded, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidSocialGate
{
    public record ShareIntent(string Caption, string Message, Texture2D Texture, string PackageNamePattern);

    /// <summary>
    /// Every share intent started, in order.
    /// </summary>
    public static List<ShareIntent> Shared = new List<ShareIntent>();

    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        Shared.Add(new ShareIntent(caption, message, texture, packageNamePattern));
    }
}
