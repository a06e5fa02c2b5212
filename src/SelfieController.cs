/*
 * Fills a selfie panel with the product's name and a picture read from a file named imageUUID
 * under persistentDataPath/ImageData.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SelfieController : MonoBehaviour
{
    public GameObject restaurantName;
    public Text productName;
    public RawImage productImage;

    /// <summary>Shows the product's name and, where ImageData/imageUUID is on disk, its picture.</summary>
    public void SetSelfieUI(productsLocal product, string imageUUID)
    {
        productName.text = product.name;
        string path = Application.persistentDataPath + "/ImageData/" + imageUUID;
        Texture2D texture = null;
        if (File.Exists(path))
        {
            texture = new Texture2D(8, 8);
            texture.LoadImage(File.ReadAllBytes(path));
        }
        // With no file the texture becomes null, clearing any earlier picture; LoadImage resizes
        // the 8x8 placeholder to the image.
        productImage.texture = texture;
    }
}
