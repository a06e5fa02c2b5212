/*
 * Steps through a list of textures on one RawImage with next and previous buttons, and skip leaves
 * the gallery for the QR and name panels. clickCount counts the images shown so far, so the
 * visible image is images[clickCount - 1]; Start shows the first one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class galleryController : MonoBehaviour
{

    public List<Texture> images;
    public int clickCount;

    public GameObject rawImage,nextbtn,previousbtn,galleryPanel,namedisplayPAnel,qrCanvas;
   
    // Start is called before the first frame update
    void Start()
    {
        next();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void next()
    {
       
        Reset();
        if (clickCount < images.Count)
        {
                
            RawImage img = rawImage.GetComponent<RawImage>();
            img.texture = images[clickCount];
            // The previous button appears from the second image on.
            previousbtn.SetActive(clickCount > 0);
            clickCount++;



            // The next button hides after the last image; with 3 images that happens when
            // clickCount reaches 3.
            if(clickCount==images.Count)
            {
                nextbtn.SetActive(false);
                   
            }

            
        }
    }

    public void previous()
    {
        
        Reset();

        // Stepping back needs at least two shown images: clickCount 3 shows images[1] and drops to
        // 2.
        if (clickCount > 1)
        {
               
            RawImage img = rawImage.GetComponent<RawImage>();
            img.texture = images[clickCount-2];
            nextbtn.SetActive(true);
            clickCount--;
            if (clickCount == 1)
            {
                Debug.Log(clickCount);
                previousbtn.SetActive(false);
            }

               


        }
    }

   public void skip()
    {
        qrCanvas.SetActive(true);
        namedisplayPAnel.SetActive(true);
        galleryPanel.SetActive(false);

    }

    /// <summary>
    /// Toggling rawImage off and on fires its components' OnDisable and OnEnable before the new
    /// texture is set.
    /// </summary>
    private void Reset()
    {
        rawImage.SetActive(false);
        rawImage.SetActive(true);

    }
}
