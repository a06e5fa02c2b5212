using UnityEngine;
using UnityEngine.SceneManagement;
using ZXing;

/// <summary>On the scan panel: while its object is active it plays the camera and reads each frame's QR code,
/// the table's uuid; it stores the table and loads the scene again, so that it opens that table's restaurant.</summary>
public class QrScanner : MonoBehaviour
{
    private WebCamTexture camTexture;
    private readonly BarcodeReaderGeneric reader = new BarcodeReaderGeneric();

    void Start()
    {
        camTexture = new WebCamTexture();
        camTexture.Play();
    }

    void Update()
    {
        if (!camTexture.didUpdateThisFrame)
        {
            return;
        }
        Color32[] pixels = camTexture.GetPixels32();
        byte[] rgba = new byte[pixels.Length * 4];
        for (int i = 0; i < pixels.Length; i++)
        {
            rgba[4 * i] = pixels[i].r;
            rgba[4 * i + 1] = pixels[i].g;
            rgba[4 * i + 2] = pixels[i].b;
            rgba[4 * i + 3] = pixels[i].a;
        }
        Result code = reader.Decode(new RGBLuminanceSource(rgba, camTexture.width, camTexture.height, RGBLuminanceSource.BitmapFormat.RGBA32));
        if (code == null)
        {
            return;
        }
        new LocalDataService("goar2.db").CreateTable(new TableLocal { uuid = code.Text });
        PlayerPrefs.SetString("qrscanned", "1");
        camTexture.Stop();
        SceneManager.LoadScene(0);
    }
}
