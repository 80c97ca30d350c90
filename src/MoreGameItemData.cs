/*
 * Describes one listed game parsed from an XML node and starts downloading its image as soon as it
 * is constructed, so Texture fills in later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreGameItemData
{
    private string _linkImage;

    public MoreGameItemData(string id, string name, string linkImage, string linkAndroidPackage)
    {
        Id = id;
        Name = name;
        LinkAndroid = linkAndroidPackage;
        _linkImage = linkImage;

        // The image loads in the background; Texture stays null until it completes.
        TimerManager.RunThread(LoadImage(_linkImage));
    }

    public string Id { get; private set; }
    public string Name { get; private set; }
    public Texture Texture { get; private set; }
    public string LinkAndroid { get; private set; }

    /// <summary>
    /// Reads the id, name, linkImage and linkAndroid attributes in any order; unknown attributes
    /// are ignored and missing ones stay empty strings.
    /// </summary>
    public static MoreGameItemData Parse(XmlNode node)
    {
        string id = string.Empty;
        string name = string.Empty;
        string linkImage = string.Empty;
        string linkAndroid = string.Empty;

        for (int i = 0; i < node.attrName.Length; i++)
        {
            switch (node.attrName[i])
            {
                case "id": id = node.attrValue[i]; break;
                case "name": name = node.attrValue[i]; break;
                case "linkImage": linkImage = node.attrValue[i]; break;
                case "linkAndroid": linkAndroid = node.attrValue[i]; break;
            }
        }

        return new MoreGameItemData(id, name, linkImage, linkAndroid);
    }

    private IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // A failed download leaves Texture null rather than an error image.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            Texture = www.texture;
            // Clamping stops edge pixels from wrapping to the opposite side when the texture is
            // sampled at its borders.
            Texture.wrapMode = TextureWrapMode.Clamp;
        }
    }
}
