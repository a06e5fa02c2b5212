/*
 * Tests the menu slider, the cart and order placement, each starting from App.LoadTable so the
 * table row is seeded and the loading bar has finished. Db opens a new LocalDataService for every
 * read, so asserts see stored rows rather than one object's state. Face1 gives the texture on
 * face1, which is encoded back to PNG and compared with the server's files.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuCartOrderTests
{
    static GameObject Find(string path) => Program.Find(path);
    static LocalDataService Db => new LocalDataService("goar2.db");
    static Texture Face1 => Find("face1").GetComponent<Renderer>().material.mainTexture;

    [Fact]
    public void NextAndPreviousShowTheProductsInTurn()
    {
        App.LoadTable("table-r1-1");
        App.Run("call Manager nextFood");
        Assert.Equal(new[] { "Chicken 65", "Spicy fried chicken", "220", "Chicken 65" },
            new[] { "ItemName", "ItemDesc", "ItemPrice", "ProductName" }.Select(App.Text));
        Assert.Equal(File.ReadAllBytes(App.Data("img-p2-0")), ImageConversion.EncodeToPNG((Texture2D)Face1));

        App.Run("call Manager prevFood");
        Assert.Equal(new[] { "Paneer Tikka", "Grilled cottage cheese", "180" }, new[] { "ItemName", "ItemDesc", "ItemPrice" }.Select(App.Text));
        var shown = new System.Collections.Generic.SortedSet<string>(StringComparer.Ordinal);
        // Four samples, three seconds apart, catch face1 cycling through the product's pictures.
        // The set of distinct encodings must equal exactly img-p1-0 and img-p1-1, and ordinal
        // sorting on both sides makes their order irrelevant.
        for (int i = 0; i < 4; i++)
        {
            App.Run("wait 3");
            shown.Add(Convert.ToBase64String(ImageConversion.EncodeToPNG((Texture2D)Face1)));
        }
        Assert.Equal(new[] { "img-p1-0", "img-p1-1" }.Select(u => Convert.ToBase64String(File.ReadAllBytes(App.Data(u)))).OrderBy(s => s, StringComparer.Ordinal), shown);

        // Dropping the stored products must not break the slider. A step forward and back still
        // shows Paneer Tikka and logs no error.
        Db.DropProducts();
        App.Run("call Manager nextFood", "call Manager prevFood");
        Assert.Equal("Paneer Tikka", App.Text("ItemName"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCartKeepsQuantitiesOnScreenAndInTheDatabase()
    {
        App.LoadTable("table-r1-1");
        // Store gives 1, two increments and a decrement give 1+1+1-1 = 2. The count is checked
        // both in the database row and on the Quantity label.
        App.Run("call Manager storeMyOrder 0", "call Manager increment", "call Manager increment", "call Manager decrement");
        Assert.Equal(2, Db.getOrder("p1").quantity);
        Assert.Equal("2", App.Text("AddToCart/Quantity"));

        App.Run("click Accordion/1/1", "click Accordion/0/1");
        Assert.Equal("Paneer Tikka", App.Text("ItemName"));
        Assert.True(Find("IncrDecr").activeSelf);
        Assert.False(Find("AddToCart/Add").activeSelf);

        // In order-list row 0, child 2/0 raises the quantity from 2 to 3 and child 2/1 lowers it
        // back to 2. Each change shows on screen and in the database.
        App.Run("call Manager getMyOrderList", "click MyOrderPanel/Content/0/2/0");
        Assert.Equal(new[] { "Paneer Tikka", "180", "3" }, new[] { "0", "1", "2/2" }.Select(p => App.Text("MyOrderPanel/Content/0/" + p)));
        Assert.Equal(3, Db.getOrder("p1").quantity);
        App.Run("click MyOrderPanel/Content/0/2/1");
        Assert.Equal("2", App.Text("MyOrderPanel/Content/0/2/2"));
        Assert.Equal(2, Db.getOrder("p1").quantity);
    }

    [Fact]
    public void APlacedOrderComesBackInTheConfirmListAndEmptiesTheCart()
    {
        App.LoadTable("table-r1-2");
        // Paneer Tikka is added once and the item at Accordion/1/1 twice, then PlaceOrder runs.
        // The cart must empty, the order panel close, and the confirm list show quantities 1 and 2
        // with prices prefixed "Rs".
        App.Run("call Manager storeMyOrder 0", "click Accordion/1/1", "call Manager storeMyOrder 0", "call Manager increment", "call Manager PlaceOrder 0");

        Assert.Empty(Db.Getorders());
        Assert.False(Find("MyOrderPanel").activeSelf);
        string list = App.Run("show ConfirmPanel");
        Assert.Contains("Name \"Paneer Tikka\"\n      Price \"Rs 180\"\n      Quantity \"1\"\n      Cancel\n        Text \"X\"", list);
        Assert.Contains("Name \"Veg Biryani\"\n      Price \"Rs 250\"\n      Quantity \"2\"\n      Cancel\n        Text \"X\"", list);
    }

    [Fact]
    public void ACancelledItemReadsCancelledAfterTheRefresh()
    {
        App.LoadTable("table-r2-2");
        // Two items are ordered, then the first confirmed row's cancel button is clicked. After
        // the refresh only that row reads cancelled, while the second keeps X.
        App.Run("call Manager storeMyOrder 0", "call Manager nextFood", "call Manager storeMyOrder 0", "call Manager PlaceOrder 0");
        App.Run("click ConfirmPanel/Content/0/3");

        Assert.Equal(new[] { "Masala Dosa", "cancelled", "Idli", "X" },
            new[] { "0/0", "0/3/0", "1/0", "1/3/0" }.Select(p => App.Text("ConfirmPanel/Content/" + p)));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OneLessAtOneNoImageNoModelAndTheSliderEnds()
    {
        // Decrement at quantity one deletes the row and brings back Add. The third product has the
        // NoImage texture and the fourth has no view buttons. At the last product Next hides and
        // Prev shows, while Prev starts hidden.
        App.LoadTable("table-r1-1");
        Assert.False(Find("ItemPanel/Prev").activeSelf);
        App.Run("call Manager storeMyOrder 0", "call Manager decrement");
        Assert.Null(Db.getOrder("p1"));
        Assert.True(Find("AddToCart/Add").activeSelf);

        App.Run("call Manager nextFood", "call Manager nextFood");
        Assert.Equal("NoImage", Face1.name);
        App.Run("call Manager nextFood");
        Assert.False(Find("View3D").activeSelf || Find("ViewCube").activeSelf);
        App.Run("call Manager nextFood");
        Assert.False(Find("ItemPanel/Next").activeSelf);
        Assert.True(Find("ItemPanel/Prev").activeSelf);
    }
}
