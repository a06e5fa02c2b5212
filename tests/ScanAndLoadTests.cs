/*
 * Tests the scan-to-menu path and what loading a table's restaurant leaves on screen, in the
 * database and in the data folder. App.Start with a picture path feeds it as the webcam image, so
 * skipping the QR guide scans that picture. App.LoadTable skips the scan by seeding the table row
 * and the qrscanned flag.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScanAndLoadTests
{
    static GameObject Find(string path) => Program.Find(path);

    [Fact]
    public void ScanningATablesCodeOpensItsRestaurantsMenu()
    {
        // The scan must store table-r1-1 and close StartPanel. The menu then lists only r1's
        // categories, without Fish Fry or Desserts.
        App.Start(App.QrPicture);
        App.Run("call StartPanel/QrGuide skip", "wait 1");

        Assert.Equal("table-r1-1", new LocalDataService("goar2.db").getTable().uuid);
        Assert.False(Find("StartPanel").activeSelf);
        string menu = App.Run("show Accordion");
        Assert.Contains("Category_k1\n    Starters \"  Starters\"", menu);
        Assert.Contains("1_1_menu_p6\n      Butter Chicken \"Butter Chicken\"\n      FoodType <NonVeg>", menu);
        Assert.DoesNotContain("Fish Fry", menu);
        Assert.DoesNotContain("Desserts", menu);
        Assert.Equal("Paneer Tikka", App.Text("ItemName"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LoadingATablesRestaurantFillsTheCubeGalleryDatabaseAndFiles()
    {
        App.LoadTable("table-r1-2");
        byte[] Shown(string face) => ImageConversion.EncodeToPNG((Texture2D)Find(face).GetComponent<Renderer>().material.mainTexture);

        // Each cube face must match the server's file byte for byte: logo on face3, info on face2,
        // and face4 moving from pic-r1-1 to pic-r1-2 after five seconds.
        Assert.Equal(new Color(0xC0 / 255f, 0x39 / 255f, 0x2B / 255f), Find("Border").GetComponent<Renderer>().material.color);
        Assert.Equal(File.ReadAllBytes(App.Data("logo-r1")), Shown("face3"));
        Assert.Equal(File.ReadAllBytes(App.Data("info-r1")), Shown("face2"));
        Assert.Equal(File.ReadAllBytes(App.Data("pic-r1-1")), Shown("face4"));
        App.Run("wait 5");
        Assert.Equal(File.ReadAllBytes(App.Data("pic-r1-2")), Shown("face4"));
        Assert.Equal(new[] { "msg-r1-1", "msg-r1-2" }.Select(u => File.ReadAllBytes(App.Data(u))),
            App.Food.lg.galleryImages.Select(ImageConversion.EncodeToPNG));

        var db = new LocalDataService("goar2.db");
        Assert.Equal("Spice Garden", db.getRestaurant("r1").name);
        Assert.Equal("250", db.getProduct("p5").price);
        // The stored order id row carries resta_id r1t2 for table r1-2.
        Assert.Equal("r1t2", db.GetordersId().resta_id);
        string images = Application.persistentDataPath + "/ImageData/";
        Assert.Equal(File.ReadAllBytes(App.Data("img-p1-1")), File.ReadAllBytes(images + "img-p1-1"));
        // GetFiles counts only the top folder, so the seven files exclude the slider pictures
        // under ImageData/Sliders.
        Assert.Equal(7, Directory.GetFiles(images).Length);
        Assert.True(File.Exists(images + "Sliders/msg-r1-2"));

        Assert.True(Find("NamePanel").activeSelf && Find("Slider").activeSelf && Find("HowTo").activeSelf);
        Assert.False(Find("LoadingPanel").activeSelf);
        Assert.Equal(1f, Find("Bar").GetComponent<UnityEngine.UI.Image>().fillAmount, 2);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NoCodeUnknownTableAndCachedSliderPictures()
    {
        // A picture with no QR code stores no table and leaves the scan panel up. The unknown
        // table r9-9 falls back to the scan panel without the loading panel.
        App.Start(App.Data("logo-r1"));
        App.Run("call StartPanel/QrGuide skip", "wait 1");
        Assert.Null(new LocalDataService("goar2.db").getTable());
        Assert.True(Find("ScanPanel").activeInHierarchy);

        App.LoadTable("table-r9-9");
        Assert.True(Find("MainCanvas").activeSelf && Find("ScanPanel").activeSelf);
        Assert.False(Find("LoadingPanel").activeSelf);

        App.LoadTable("table-r2-1");
        // A file already under Sliders becomes the first gallery picture on the next load, in
        // place of the server's copy.
        File.Copy(App.Data("logo-r1"), Application.persistentDataPath + "/ImageData/Sliders/msg-r2-1", true);
        PlayerPrefs.SetString("qrscanned", "1");
        Engine.Load(SceneBuilder.Build);
        Engine.Frames(10);
        Assert.Equal(File.ReadAllBytes(App.Data("logo-r1")), ImageConversion.EncodeToPNG(App.Food.lg.galleryImages[0]));
    }
}
