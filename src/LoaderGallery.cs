/*
 * Shows the gallery textures in turn on a RawImage, switching every interval seconds of game time;
 * the first picture appears at the first frame the list is non-empty, because shownAt starts at
 * negative infinity. init empties the list and asks FoodController to load each message's image.
 */
using System.Collections.Generic;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The loading panel's gallery: the restaurant's message pictures, shown in turn while the panel shows.</summary>
public class LoaderGallery : MonoBehaviour
{
    public List<Texture2D> galleryImages = new List<Texture2D>();
    public RawImage image;
    public FoodController fc;
    public float interval = 2f;
    private int index;
    private float shownAt = float.NegativeInfinity;

    public void init(List<Messages> messages)
    {
        galleryImages.Clear();
        foreach (Messages message in messages)
        {
            fc.loadFood("product", "restaurant_message", message.img_path, message.uuid);
        }
    }

    void Update()
    {
        if (galleryImages.Count == 0 || Time.time < shownAt + interval)
        {
            return;
        }
        // index keeps counting across refills: with index 5 and 3 images, 5 % 3 = 2 shows the
        // third.
        image.texture = galleryImages[index++ % galleryImages.Count];
        shownAt = Time.time;
    }
}
