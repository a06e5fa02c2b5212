/*
 * Builds the whole scene in code under the names and nesting that the scripts and Program's paths
 * expect, then wires the components together: public fields are assigned directly and private
 * serialized ones through Set's reflection. Engine.Load runs Build while loading, so components
 * added here wake only after the whole scene exists, and a scene reload runs Build again from
 * scratch. Templates sit under an inactive root, so their behaviours never run. One pair of
 * list-button templates serves two city and hotel choosers, and one name panel is handed to
 * several controllers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Builds the app's scene in code, as the Unity scene holds it: every object and reference the scripts use.</summary>
public static class SceneBuilder
{
    public static void Build()
    {
        // Prefabs is an inactive root, so none of the templates under it is awakened, started or
        // updated, and show skips them; they reach the scripts only through the fields assigned
        // further down.
        var prefabs = Obj("Prefabs", null, false);
        // City and hotel buttons have the ListButton shape (icon at child 0, Text at child 1), and
        // both serverResponse and the picker share them.
        var cityButton = ListButton("CityButton", prefabs);
        var hotelButton = ListButton("HotelButton", prefabs);
        var menuItem = Obj("MenuItem", prefabs);
        menuItem.AddComponent<Button>();
        Label("Name", menuItem);
        Comp<RawImage>("FoodType", menuItem);
        var category = Obj("CategoryElement", prefabs);
        // The category template carries both a toggle-based accordion element and a Button, with
        // its Title label as a child.
        category.AddComponent<UIAccordionElement>();
        category.AddComponent<Button>();
        Label("Title", category);
        var orderRow = Obj("OrderRow", prefabs);
        Label("Name", orderRow);
        Label("Price", orderRow);
        // Counter nests under the order row with Plus, Minus and Quantity as its children 0, 1 and
        // 2.
        var counter = Obj("Counter", orderRow);
        ButtonWithText("Plus", counter, "+");
        ButtonWithText("Minus", counter, "-");
        Label("Quantity", counter);
        var confirmRow = Obj("ConfirmRow", prefabs);
        Label("Name", confirmRow);
        Label("Price", confirmRow);
        Label("Quantity", confirmRow);
        ButtonWithText("Cancel", confirmRow, "X");

        var manager = Obj("Manager");
        // Both main controllers live on Manager and each holds the other: serverResponse's fc is
        // private and set by reflection, while FoodController's res is public.
        var sr = manager.AddComponent<serverResponse>();
        var fc = manager.AddComponent<FoodController>();
        // API_URL from the environment replaces apiUrl; when it is unset, the value serverResponse
        // starts with stays.
        sr.apiUrl = Environment.GetEnvironmentVariable("API_URL") ?? sr.apiUrl;
        Set(sr, "fc", fc);
        fc.res = sr;

        var mainParent = Obj("MainParent");
        var cube = Obj("Cube", mainParent);
        fc.cube = cube;
        // Comp returns the Renderer, but FoodController keeps each face's GameObject.
        fc.face1 = Comp<Renderer>("face1", cube).gameObject;
        fc.face2 = Comp<Renderer>("face2", cube).gameObject;
        fc.face3 = Comp<Renderer>("face3", cube).gameObject;
        fc.face4 = Comp<Renderer>("face4", cube).gameObject;
        fc.face5 = Comp<Renderer>("face5", cube).gameObject;
        // The border sits under the cube, but serverResponse holds it, not FoodController.
        sr.cube_border = Comp<Renderer>("Border", cube).gameObject;
        // Model starts inactive under MainParent, beside the cube.
        fc.model = Obj("Model", mainParent, false);
        sr.MainParent = mainParent;

        // NamePanel is an inactive root handed to galleryController, dropdownController,
        // ProgressBarCustom and json alike.
        var namePanel = Obj("NamePanel", null, false);
        Label("Title", namePanel, "Scan, browse and order");
        var start = Obj("StartPanel");
        sr.StartPanel = start;
        var gallery = Obj("Gallery", start);
        var gc = gallery.AddComponent<galleryController>();
        // The gallery's pictures are blank 8x8 textures that differ only by name, and those names
        // are what show prints.
        gc.images = new List<Texture> { Blank("Intro1"), Blank("Intro2"), Blank("Intro3") };
        gc.rawImage = Comp<RawImage>("Picture", gallery).gameObject;
        gc.nextbtn = ButtonWithText("Next", gallery, ">");
        gc.previousbtn = ButtonWithText("Previous", gallery, "<");
        gc.galleryPanel = gallery;
        gc.namedisplayPAnel = namePanel;
        // QrGuide starts hidden under StartPanel; galleryController knows it as qrCanvas, and the
        // QrGuide component on it gets the guide and scan panels.
        var guide = Obj("QrGuide", start, false);
        Label("Hint", guide, "Scan the QR code on your table");
        var qrGuide = guide.AddComponent<QrGuide>();
        gc.qrCanvas = guide;
        // ScanPanel is an inactive root holding the QrScanner, so the scanner's Start only runs
        // once something activates it; the same object is serverResponse's private qrPanel and its
        // public qrController.
        var scan = Obj("ScanPanel", null, false);
        scan.AddComponent<QrScanner>();
        Label("Hint", scan, "Scanning...");
        Set(qrGuide, "GuidePanel", guide);
        Set(qrGuide, "ScanPanel", scan);
        Set(sr, "qrPanel", scan);
        sr.qrController = scan;

        var select = Obj("Select");
        // Here the city dropdown starts inactive and the hotel dropdown active, the reverse of the
        // picker's; each list (Items1, Items2) is a child of its dropdown, after the Selected
        // label.
        sr.cityDD = Dropdown("CityDD", select, false);
        sr.items1 = Obj("Items1", sr.cityDD);
        sr.hotelDD = Dropdown("HotelDD", select, true);
        sr.items2 = Obj("Items2", sr.hotelDD);
        // item is the hotel list's own Transform, not a separate object.
        sr.item = sr.items2.transform;
        sr.buttonPrefab = cityButton;
        sr.buttonPrefab1 = hotelButton;

        // MainCanvas starts inactive, so nothing under it runs until it is shown; its
        // dropdownController holds it as mainCanvas.
        var main = Obj("MainCanvas", null, false);
        var menu = main.AddComponent<dropdownController>();
        menu.mainCanvas = main;
        menu.nameViewPanel = namePanel;
        sr.menu = menu;
        var accordion = Obj("Accordion", main);
        sr.accordion = accordion;
        // accordion and acordian are the same object, once as GameObject and once as Transform.
        sr.acordian = accordion.transform;
        sr.itemtoCategory = category;
        // text holds the menu-item template, not a Text.
        sr.text = menuItem;
        sr.veg = Blank("Veg");
        sr.non_veg = Blank("NonVeg");
        // Four more blank 8x8 placeholders, told apart only by name.
        sr.LoadingTexture = Blank("LoadingTexture");
        sr.NoImage = Blank("NoImage");
        var itemPanel = Obj("ItemPanel", main);
        sr.itemPanel = itemPanel;
        sr.itemName = Label("ItemName", itemPanel);
        sr.itemDesc = Label("ItemDesc", itemPanel);
        sr.itemPrice = Label("ItemPrice", itemPanel);
        sr.prev = ButtonWithText("Prev", itemPanel, "<");
        sr.next = ButtonWithText("Next", itemPanel, ">");
        // The add-to-cart panel and its IncrDecr counter start hidden; text1 is the panel's
        // quantity label.
        var cart = Obj("AddToCart", main, false);
        sr.addtocartPanel = cart;
        sr.addtocartBtn = ButtonWithText("Add", cart, "Add to cart");
        sr.text1 = Label("Quantity", cart);
        sr.incrDecr = Obj("IncrDecr", cart, false);
        ButtonWithText("Plus", sr.incrDecr, "+");
        ButtonWithText("Minus", sr.incrDecr, "-");
        // addtoCartControl sits on Manager but points at the cart panel's Add button.
        manager.AddComponent<addtoCartControl>().addBtn = sr.addtocartBtn;
        fc.view3DBtn = ButtonWithText("View3D", main, "3D");
        fc.viewCubeBtn = ButtonWithText("ViewCube", main, "Cube");
        // The cube button starts hidden while View3D is shown.
        fc.viewCubeBtn.SetActive(false);
        fc.restLogo = Comp<RawImage>("RestLogo", main).gameObject;
        // FoodController's private percent field gets the ModelPercent label.
        Set(fc, "percent", Label("ModelPercent", main));
        sr.testImage = Comp<RawImage>("TestImage", main).gameObject;
        // SelfieController keeps restaurantName as a GameObject but productName as a Text.
        var selfie = Obj("Selfie", main).AddComponent<SelfieController>();
        selfie.restaurantName = Label("RestaurantName", selfie.gameObject).gameObject;
        selfie.productName = Label("ProductName", selfie.gameObject);
        selfie.productImage = Comp<RawImage>("ProductImage", selfie.gameObject);
        sr.selfie = selfie;
        var myOrder = Obj("MyOrderPanel", main);
        sr.myorderPanel = myOrder;
        // Both panels have a child named Content; a bare "Content" path finds MyOrderPanel's,
        // which comes first in depth-first order, so the confirm one needs ConfirmPanel/Content.
        sr.content = Obj("Content", myOrder);
        sr.myorderPrefab = orderRow;
        var confirm = Obj("ConfirmPanel", main, false);
        sr.confirmPanel = confirm;
        sr.contentForConfirm = Obj("Content", confirm);
        sr.confirmPrefab = confirmRow;

        // LoadingPanel starts hidden and holds the progress bar and the loader gallery.
        var loading = Obj("LoadingPanel", main, false);
        sr.loadingPanel = loading;
        var bar = Obj("ProgressBar", loading);
        sr.progressBar = bar;
        // ProgressBarCustom starts on at speed 20 and is given the name, loading and main panels
        // plus the HowTo, FoodPanel, MiniMenu and Menu objects created here.
        var pb = bar.AddComponent<ProgressBarCustom>();
        pb.isOn = true;
        pb.speed = 20;
        pb.loadingBar = Comp<Image>("Bar", bar).transform;
        pb.textPercent = Label("Percent", bar).transform;
        pb.namedisplayPanel = namePanel;
        pb.loadingPanel = loading;
        pb.mainCanvas = main;
        pb.howTo = Obj("HowTo", main, false);
        // FoodPanel is one object assigned to both the progress bar and serverResponse.
        pb.foodPanel = sr.foodPanel = Obj("FoodPanel", main, false);
        pb.miniMenu = Obj("MiniMenu", main, false);
        pb.menu = Obj("Menu", main).AddComponent<menuControl>();
        // Slider is a sibling of Menu under MainCanvas, not its child.
        pb.menu.Slider = Obj("Slider", main, false);
        pb.fc = fc;
        // The progress bar and FoodController reference each other; FoodController's side goes
        // through its private field.
        Set(fc, "progressBar", pb);
        var lg = Obj("LoaderGallery", loading).AddComponent<LoaderGallery>();
        lg.image = lg.gameObject.AddComponent<RawImage>();
        lg.fc = fc;
        // The loader gallery draws on a RawImage on its own object and is linked both ways with
        // FoodController and to serverResponse's private lg.
        fc.lg = lg;
        Set(sr, "lg", lg);

        // Picker is a second, separate city and hotel chooser on a json component, with its own
        // dropdowns but the same button templates.
        var picker = Obj("Picker").AddComponent<json>();
        picker.cityDD = Dropdown("CityDD", picker.gameObject, true);
        picker.items1 = Obj("Items1", picker.cityDD);
        picker.hotelDD = Dropdown("HotelDD", picker.gameObject, false);
        picker.items2 = Obj("Items2", picker.hotelDD);
        picker.item = picker.items2.transform;
        picker.buttonPrefab = cityButton;
        picker.buttonPrefab1 = hotelButton;
        picker.categoryPanel = Obj("CategoryPanel", picker.gameObject, false);
        picker.namedisplayPanel = namePanel;
        // Restaurants point at cities by city_id as text: Spice Garden and Dosa Corner at "2",
        // Bangalore Bites at "3", and none at "1".
        picker.city.Add(new json.City { id = "2", name = "Chennai" });
        picker.city.Add(new json.City { id = "3", name = "Bengaluru" });
        picker.city.Add(new json.City { id = "1", name = "All cities" });
        picker.restaurant.Add(new json.Restaurant { id = "1", name = "Spice Garden", city_id = "2" });
        picker.restaurant.Add(new json.Restaurant { id = "2", name = "Dosa Corner", city_id = "2" });
        picker.restaurant.Add(new json.Restaurant { id = "3", name = "Bangalore Bites", city_id = "3" });

        var search = Obj("Search").AddComponent<PanelController>();
        // Under Search, the input field is child 0, Items is child 1, and the three result buttons
        // follow in order.
        Comp<InputField>("InputField", search.gameObject);
        Obj("Items", search.gameObject);
        search.buttonPrefab = ListButton("PanelButton", prefabs);
        foreach (var text in new[] { "Paneer Tikka", "Chicken 65", "Veg Biryani" })
        {
            var button = ListButton("Result", search.gameObject);
            // Each result's label is child 1 of the ListButton shape.
            button.transform.GetChild(1).GetComponent<Text>().text = text;
            search.Buttons.Add(button);
        }

        var arGuide = Obj("ARCamera").AddComponent<imageTargetController>();
        // The image target starts as an inactive root, while the AR guide panel is active.
        arGuide.imageTarget = Obj("ImageTarget", null, false);
        arGuide.guidePanel = Obj("ARGuide");
        Label("Hint", arGuide.guidePanel, "Point the camera at the table card");
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // Setting parent takes the object off the root list and adds it to the parent's children;
        // active is set afterwards, and with the default true it changes nothing.
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each component gets its own new child object, named after its role.
    /// </summary>
    static T Comp<T>(string name, GameObject parent) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Comp<Text>(name, parent);
        label.text = text;
        return label;
    }

    static GameObject ButtonWithText(string name, GameObject parent, string text)
    {
        var button = Comp<Button>(name, parent).gameObject;
        // Each button's caption is a child Text named Text.
        Label("Text", button, text);
        return button;
    }

    /// <summary>A list button: an icon at child 0 and its Text at child 1.</summary>
    static GameObject ListButton(string name, GameObject parent)
    {
        var button = Comp<Button>(name, parent).gameObject;
        Comp<RawImage>("Icon", button);
        Label("Text", button);
        return button;
    }

    static GameObject Dropdown(string name, GameObject parent, bool active)
    {
        var dropdown = Obj(name, parent, active);
        // Each dropdown gets a CustomDropdown whose selectedText is its first child, Selected.
        var custom = dropdown.AddComponent<CustomDropdown>();
        custom.selectedText = Label("Selected", dropdown);
        custom.customPlaceholder = true;
        return dropdown;
    }

    static Texture2D Blank(string name) => new Texture2D(8, 8) { name = name };

    /// <summary>Sets a private serialized field, as the scene file does.</summary>
    static void Set(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
}
