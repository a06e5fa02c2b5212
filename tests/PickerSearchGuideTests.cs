/*
 * Tests the restaurant pickers, the search panel and the intro and AR guides, each on a fresh
 * scene from App.Start. Names reads a dropdown's item list by taking each child's second child
 * Text and joining them with commas, so it relies on that item layout. A city comes either from a
 * click or from a location checked against restaurant radii. Picking a restaurant sets
 * currentResId and its caption.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickerSearchGuideTests
{
    static GameObject Find(string path) => Program.Find(path);
    static bool Active(string path) => Find(path).activeSelf;

    static string Names(string path) =>
        string.Join(",", Find(path).transform.Cast<Transform>().Select(b => b.GetChild(1).GetComponent<Text>().text));

    [Fact]
    public void ACitysTapListsJustItsRestaurantsAndARestaurantIsChosen()
    {
        App.Start();
        // GET fills the Select pickers. Clicking the second city lists only Bangalore Bites, and
        // the dropdown's isOn reads true after the pick.
        App.Run("call Manager GET", "click Select/CityDD/Items1/1");
        Assert.Equal("Bangalore Bites", Names("Select/HotelDD/Items2"));
        Assert.Equal("Bengaluru", App.Text("Select/CityDD/Selected"));
        Assert.True(Find("Select/CityDD").GetComponent<CustomDropdown>().isOn);

        App.Run("click Select/HotelDD/Items2/0");
        Assert.Equal("r3", App.Manager.currentResId);
        Assert.Equal("Bangalore Bites", App.Text("Select/HotelDD/Selected"));
        Assert.True(Find("Select/HotelDD").GetComponent<CustomDropdown>().isOn);
    }

    [Fact]
    public void APointInsideOneRadiusFillsBothDropdowns()
    {
        App.Start();
        // The point 12.9716, 77.5946 lies inside one restaurant's radius. LocationRes followed by
        // changeText fills both the city and restaurant captions.
        App.Run("call Manager GET", "call Manager LocationRes 12.9716 77.5946", "call Manager changeText");
        Assert.Equal("Bangalore Bites", Names("Select/HotelDD/Items2"));
        Assert.Equal(new[] { "Bengaluru", "Bangalore Bites" }, new[] { "Select/CityDD/Selected", "Select/HotelDD/Selected" }.Select(App.Text));
    }

    [Fact]
    public void TheScenesPickerListsACitysRestaurantsAndOpensTheCategories()
    {
        App.Start();
        // The scene's own Picker lists two restaurants for the first city and three for the third
        // item. Picking a restaurant opens the category panel and hides NamePanel.
        App.Run("click Picker/CityDD/Items1/0");
        Assert.Equal("Spice Garden,Dosa Corner", Names("Picker/HotelDD/Items2"));
        App.Run("click Picker/HotelDD/Items2/1");
        Assert.True(Active("Picker/CategoryPanel"));
        Assert.False(Active("NamePanel"));
        App.Run("click Picker/CityDD/Items1/2");
        Assert.Equal("Spice Garden,Dosa Corner,Bangalore Bites", Names("Picker/HotelDD/Items2"));
    }

    [Fact]
    public void ASearchLeavesJustTheMatchingButtons()
    {
        App.Start();
        // Typing Chicken leaves only the second of three buttons active. DDbtnInstance then gives
        // Search/Items five children.
        App.Run("type InputField Chicken", "call Search searching");
        Assert.Equal(new[] { false, true, false }, Find("Search").GetComponent<PanelController>().Buttons.Select(b => b.activeSelf));
        App.Run("call Search DDbtnInstance");
        Assert.Equal(5, Find("Search/Items").transform.childCount);
    }

    [Fact]
    public void TheIntroGalleryStepsThroughItsPicturesAndSkipsToTheQrGuide()
    {
        App.Start();
        Assert.False(Active("Gallery/Previous"));
        // Previous stays hidden at the first picture and Next at the third. Skipping the gallery
        // shows the QR guide and NamePanel, and skipping the guide opens ScanPanel.
        App.Run("call Gallery next", "call Gallery previous");
        Assert.Equal("Intro1", Find("Gallery/Picture").GetComponent<RawImage>().texture.name);
        Assert.False(Active("Gallery/Previous"));
        App.Run("call Gallery next");
        Assert.Equal("Intro2", Find("Gallery/Picture").GetComponent<RawImage>().texture.name);
        App.Run("call Gallery next");
        Assert.Equal("Intro3", Find("Gallery/Picture").GetComponent<RawImage>().texture.name);
        Assert.False(Active("Gallery/Next"));
        App.Run("call Gallery previous");
        Assert.Equal("Intro2", Find("Gallery/Picture").GetComponent<RawImage>().texture.name);
        Assert.True(Active("Gallery/Next") && Active("Gallery/Previous"));

        App.Run("call Gallery skip");
        Assert.True(Active("StartPanel/QrGuide") && Active("NamePanel"));
        Assert.False(Active("Gallery"));
        App.Run("call StartPanel/QrGuide skip");
        Assert.True(Active("ScanPanel"));
        Assert.False(Active("StartPanel/QrGuide"));
    }

    [Fact]
    public void TheARGuideShowsWhileTheTargetIsNotTracked()
    {
        App.Start();
        Assert.True(Active("ARGuide"));
        // ARGuide shows exactly while ImageTarget is inactive, toggled here by calling SetActive
        // on it.
        App.Run("call ImageTarget SetActive true");
        Assert.False(Active("ARGuide"));
        App.Run("call ImageTarget SetActive false");
        Assert.True(Active("ARGuide"));
    }

    [Fact]
    public void TheAddToCartButtonIsShown()
    {
        App.Start();
        Find("AddToCart/Add").SetActive(false);
        App.Run("call Manager showAddtocartbtn");
        Assert.True(Active("AddToCart/Add"));
    }

    [Fact]
    public void OutsideEveryRadiusNoMatchingButtonAndASecondCity()
    {
        App.Start();
        // The point 10.0, 70.0 falls outside every radius, so the restaurant list stays empty.
        App.Run("call Manager LocationRes 10.0 70.0");
        Assert.Equal(0, Find("Select/HotelDD/Items2").transform.childCount);

        App.Run("type InputField chicken", "call Search searching");
        Assert.DoesNotContain(Find("Search").GetComponent<PanelController>().Buttons, b => b.activeSelf);

        // Choosing one city and then another replaces the restaurant list instead of appending to
        // it.
        App.Run("call Manager GET", "click Select/CityDD/Items1/0", "click Select/CityDD/Items1/1");
        Assert.Equal("Bangalore Bites", Names("Select/HotelDD/Items2"));
        Assert.Empty(Engine.Errors);
    }
}
