/*
 * Runs a restaurant menu scene. It resolves a scanned table to a restaurant through a REST API,
 * turns the restaurant's categories and products into an accordion and a one-item-at-a-time
 * slider, and keeps a cart in a local database. Start calls restInfoTable, which sets Host_url and
 * then calls getCategoryList. That call stores hotres, writes the local copy and calls
 * showCategory, which builds the menu and ends in nextFood. The cart methods (onCategory,
 * storeMyOrder, increment, decrement) write orders locally. PlaceOrder posts them, and
 * showConfirmList and cancel manage the server-side order. Most state is shared through fields, so
 * URLs and indices depend on calls having run in that order.
 */
using UnityEngine;

using UnityEngine.UI;
using System;
using System.Linq;
using System.IO;
using System.Collections;
using Proyecto26;
using System.Collections.Generic;
using RSG;
using Models;
using UnityEngine.Networking;

/// <summary>
/// Every request and UI step keeps its results in the public fields below, and later methods read
/// those fields rather than receiving data as arguments.
/// </summary>
public class serverResponse : MonoBehaviour
{
    /// <summary>
    /// Holds the route most recently built by a request method; each request overwrites it.
    /// </summary>
    string usersRoute;
    /// <summary>
    /// Set by LocationRes and compared against city hids in changeText.
    /// </summary>
    string cityId;
    string hotelName;
    /// <summary>
    /// Base URL taken from the by-table response in restInfoTable; all download, order and cancel
    /// URLs are built on it, so it is empty until that request succeeds.
    /// </summary>
    string Host_url;
    public string apiUrl = "https://203.0.113.10/digitalmarketing/";
    /// <summary>
    /// City list from GET; showcityDD and changeText index into resp.result.
    /// </summary>
    public response resp;   
    /// <summary>
    /// Restaurant list for the chosen city, filled by getrestaurantlList and read by showHotels and
    /// changeText.
    /// </summary>
    public restaurantList resList;
    /// <summary>
    /// Current restaurant's full info. restInfoTable sets it to the by-table response, and
    /// getCategoryList then replaces it with the restaurantInfo response that the menu is built
    /// from.
    /// </summary>
    public categoryList hotres;
    /// <summary>
    /// Keeps the by-table response after hotres is replaced; PlaceOrder and cancel read the table
    /// and restaurant ids from here.
    /// </summary>
    public categoryList _temp;
    public LocationResponse location;
    public Models.orderResponse placedorder;
    public Models.cancelResponse cancelres;   
    public GameObject cityDD;
    public GameObject buttonPrefab;
    public GameObject buttonPrefab1;
    public GameObject hotelDD;
    public GameObject items1;
    public GameObject items2;
    public GameObject cube_border;
    public Transform item;
    public Transform acordian;
    /// <summary>
    /// Checkbutton through Checkbutton3 collect instantiated city buttons, restaurant buttons,
    /// product rows and category rows, in that order.
    /// </summary>
    public List<GameObject> Checkbutton;
    public List<GameObject> Checkbutton1;
    public List<GameObject> Checkbutton2;
    public List<GameObject> Checkbutton3;
    public List<GameObject> accordian1;
    public GameObject qrController;
    public GameObject confirmPrefab;
    public GameObject contentForConfirm;
    public GameObject confirmPanel;
    public GameObject myorderPanel;
    public GameObject MainParent;
    public GameObject StartPanel;
    public Texture2D LoadingTexture;
    public Texture2D NoImage;
    public dropdownController menu;
    [SerializeField] FoodController fc;
    [SerializeField] LoaderGallery lg;
    public Texture veg;
    public Texture non_veg;
    public GameObject itemtoCategory;
    public GameObject text;
    public GameObject accordion;
    public GameObject loadingPanel;
    public GameObject progressBar;
    public GameObject categoryPanel;
    /// <summary>
    /// productId, productName and productPrice describe the product shown in the cart panel;
    /// onCategory sets them and the cart methods read them. productPrice must be an integer string
    /// because it is passed to int.Parse.
    /// </summary>
    public string productId;
    public string productName;
    public string resttableId;
    public string restaurId;
    public string productPrice;
    public Text text1;
    public Text text2;
    /// <summary>
    /// Rebuilt on each PlaceOrder call from the local order rows.
    /// </summary>
    public List<Models.post_products> po_prod = new List<Models.post_products>();
    public GameObject addtocartBtn;
    public GameObject addtocartPanel;
    public GameObject incrDecr;
    public GameObject okbtn;
    public GameObject myorderPrefab;
    public GameObject content;
    public SelfieController selfie;
    public List<string> allImages = new List<string>();
    /// <summary>
    /// Written by the restaurant dropdown buttons; getCategoryList only logs it.
    /// </summary>
    public string currentResId;
    /// <summary>
    /// x and y are the category and product indices of the selected item. loadImages, nextFood and
    /// prevFood set them, and view3D reads them.
    /// </summary>
    public int x;
    public int y;
    [SerializeField] GameObject cam;
    [SerializeField] GameObject qrPanel;   
    /// <summary>
    /// One-based slider position. nextFood and prevFood show fc.itemList[currentItem - 1], so after
    /// showCategory resets it to 0, the first nextFood shows entry 0.
    /// </summary>
    public int currentItem;
    public Text itemName;
    public Text itemDesc;
    public Text itemPrice;   
    public GameObject foodPanel;
    public GameObject itemPanel;
    public GameObject prev;
    public GameObject next;
    public GameObject testImage;
    public void Awake()
    {
    }
    /// <summary>
    /// Sets the Authorization header before any request is made. When the qrscanned flag is "1", it
    /// loads the restaurant for the stored table straight away and hides the start panel.
    /// </summary>
    void Start()
    {
        // needs to provide app details from QR Scan               
        StartCoroutine(Test());
        PlayerPrefs.SetString("CURRENT_VIEW", "MAIN");
        menu = menu.GetComponent<dropdownController>();
        //adding authentication of every users in the header
        Debug.Log("getting token");
        // Sets the Authorization header as a RestClient default, so every later RestClient call
        // carries the stored token.
        RestClient.DefaultRequestHeaders["Authorization"] = PlayerPrefs.GetString("token");
        Debug.Log("QrScanned or Not");
        Debug.Log("===============|||||||||||==================");
        Debug.Log(PlayerPrefs.GetString("qrscanned"));
        if (PlayerPrefs.GetString("qrscanned") == "1")
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            // The flag is deleted once used, so the next Start does not reload the table
            // automatically unless a new scan sets it again.
            PlayerPrefs.DeleteKey("qrscanned");
            // The argument is ignored; restInfoTable reads the table uuid from the local database.
            restInfoTable(string.Empty);
            StartPanel.SetActive(false);
        }

        fc = fc.GetComponent<FoodController>();
        CustomDropdown cityD;
        cityD = cityDD.GetComponent<CustomDropdown>();
        cityD.selectedText.text = "select city";
        CustomDropdown hotelD;
        hotelD = hotelDD.GetComponent<CustomDropdown>();
        hotelD.selectedText.text = "select hotel";
        // selfie        
        selfie = selfie.GetComponent<SelfieController>();
        lg = lg.GetComponent<LoaderGallery>();
    }

    /// <summary>
    /// Refreshes the prev/next arrow visibility every frame from currentItem.
    /// </summary>
    void Update()
    {
        ManageItemSlider();
    }


    /// <summary>
    /// Shows the chosen city name in the city dropdown, but only when that dropdown has
    /// customPlaceholder enabled.
    /// </summary>
    public void ChangePlaceholderText(string Cname)
    {
        CustomDropdown cityD;

        cityD = cityDD.GetComponent<CustomDropdown>();

        if (cityD.customPlaceholder)
        {
            cityD.selectedText.text = Cname;
            Debug.Log(cityD.selectedText.text);
            Debug.Log("city populated");
        }
    }

    /// <summary>
    /// Same as ChangePlaceholderText, applied to the restaurant dropdown.
    /// </summary>
    public void ChangePlaceholderText1(string Hname)
    {
        CustomDropdown hotelD;
        hotelD = hotelDD.GetComponent<CustomDropdown>();

        if (hotelD.customPlaceholder)
        {

            hotelD.selectedText.text = Hname;
            Debug.Log("hotelllll populated" + hotelD.selectedText.text);
        }
    }
    /// <summary>
    /// Fetches the city list and builds the city buttons. The preloader is hidden on both success
    /// and failure, so a failed request does not leave it on screen.
    /// </summary>
    public void GET()
    {
        cityDD.SetActive(true);
        Debug.Log("sync started");
        //show loading screen from here
        MNP.ShowPreloader("Loading", "Wait....");
        usersRoute = apiUrl + "/api/v1/locations";
        Debug.Log(usersRoute);
        RestClient.Get<response>(usersRoute).Then(response =>
        {
            Debug.Log(response.ToString());
            resp = response;
            Debug.Log(resp.result.Count);
            MNP.HidePreloader();
            showcityDD();
            Debug.Log("calling cities to  populate");
        }).Catch(err => {
            MNP.HidePreloader();
            Debug.Log(err.Message);
        });
    }
    /// <summary>
    /// Adds one button under items1 for each city. Nothing here clears items1 or Checkbutton, so
    /// each call adds another set. The prefab's second child must carry the Text label.
    /// </summary>
    public void showcityDD()
    {
        for (int i = 0; i < resp.result.Count; i++)
        {
            // Copied into locals inside the loop body, so each button's lambdas capture their own
            // id and name rather than the shared loop index.
            string Cityid = resp.result[i].hid;
            string plcText = resp.result[i].name;
            Debug.Log("id:" + Cityid);
            Debug.Log(plcText);
            GameObject newbutton = Instantiate(buttonPrefab);
            newbutton.transform.parent = items1.transform;
            Transform buttonName = newbutton.transform.GetChild(1);
            Debug.Log(buttonName);
            buttonName.GetComponent<Text>().text = resp.result[i].name;
            buttonName.GetComponent<Text>().fontSize = 45;

            Button buttonAns = newbutton.GetComponent<Button>();

            CustomDropdown cus = cityDD.GetComponent<CustomDropdown>();

            // Listeners run in the order added: the click fetches that city's restaurants, then
            // animates the dropdown closed, then shows the city name.
            buttonAns.onClick.AddListener(() => getrestaurantlList(Cityid));
            buttonAns.onClick.AddListener(() => cus.Animate());
            buttonAns.onClick.AddListener(() => ChangePlaceholderText(plcText));
            Checkbutton.Add(newbutton);
        }
    }


    /// <summary>
    /// Requests the restaurants for a city id and rebuilds the restaurant buttons once the request
    /// succeeds. Only the success path is handled here.
    /// </summary>
    public void getrestaurantlList(string id)//city 
    {
        //on successufull  get --> display the list of hotels.
        Debug.Log("getting hotel list");
        usersRoute = apiUrl + "/api/v1/restuarantList?location_id=" + id;
        RestClient.Get<restaurantList>(usersRoute).Then(response =>
        {
            Debug.Log(response.ToString());
            resList = response;
            Debug.Log(resList.result.Count);
            showHotels();
        });
        Debug.Log("getting restaurant list");
    }

    /// <summary>
    /// Clears Checkbutton1 and destroys the children of item, then adds one button per restaurant
    /// under items2. Destroy takes effect at the end of the frame, so removing children while
    /// looping over the transform does not disturb the loop.
    /// </summary>
    public void showHotels()
    {
        Checkbutton1.Clear();
        foreach (Transform child in item.transform)
        {
            if (child)
            {
                Destroy(child.gameObject);
            }
        }
        for (int i = 0; i < resList.result.Count; i++)
        {
            Debug.Log("<<<<<instantiating>>>>");
            string resId = resList.result[i].hid;
            string plcText = resList.result[i].name;
            GameObject newbutton = Instantiate(buttonPrefab1);
            newbutton.transform.parent = items2.transform;
            Transform buttonName = newbutton.transform.GetChild(1);
            Debug.Log(buttonName);
            buttonName.GetComponent<Text>().text = resList.result[i].name;
            buttonName.GetComponent<Text>().fontSize = 45;
            Checkbutton1.Add(newbutton);

            CustomDropdown cus = hotelDD.GetComponent<CustomDropdown>();

            Button buttonAns = newbutton.GetComponent<Button>();
            buttonAns.onClick.AddListener(() => cus.Animate());
            // Clicking a restaurant only records its hid in currentResId; it triggers no request.
            buttonAns.onClick.AddListener(() => SetResId(resId));
            buttonAns.onClick.AddListener(() => ChangePlaceholderText1(plcText));
        }
    }

    public void SetResId(string resId)
    {
        currentResId = resId;
    }

    /// <summary>
    /// Loads full restaurant info from the table's own host. On success, the local database is
    /// written before showCategory runs, because nextFood, which showCategory calls, reads product
    /// name, description and price back from that database.
    /// </summary>
    public void getCategoryList(string hostUrl, string id)
    {
        Debug.Log("<<<<<getting category after info table>>>>>>>" + hostUrl);
        Debug.Log(currentResId + "-");
        usersRoute = hostUrl + "api/v1/restuarantInfo/" + id;
        Debug.Log("<<<<user route>>>>" + usersRoute);
        RestClient.Get<categoryList>(usersRoute).Then(response =>
        {
            hotres = response;
            Debug.Log(hotres.result.categories.Count);
            LoadingSlider();
            menu.mainCanvas.SetActive(true);
            loadingPanel.SetActive(true);
            menu.nameViewPanel.SetActive(false);

            
            // Reset for each restaurant; nextFood and prevFood switch it off for products without
            // a model.
            fc.show3D = true;
            SetRestaurantLocalCopy(hotres.result);

            ApplyCube();
            // load categories from next method
            showCategory();
        }
        ).Catch(err => {
            Debug.Log(err.Message);
        });
    }

    /// <summary>
    /// Tints the cube border when a colour code is present, then asks the FoodController to load
    /// the logo, the info icon and every restaurant image. Host_url must already be set.
    /// </summary>
    void ApplyCube()
    {
        if (hotres.result.color_code != null && hotres.result.color_code != string.Empty)
        {
            cube_border.GetComponent<Renderer>().material.customColor(hotres.result.color_code);
        }

        fc.loadFood("product", "restaurant_logo", Host_url + "api/v1/download/restaurant_logo/" + hotres.result.hid);//logo
        fc.loadFood("product", "restaurant_info", Host_url + "api/v1/download/restaurant_info/" + hotres.result.hid);//icon          
        for (int m = 0; m < hotres.result.images.Count; m++)
        {
            RestaurantImages rimages = hotres.result.images[m];
            fc.loadFood("product", "restaurant_image", Host_url + "api/v1/download/restaurant_image/" + rimages.uuid);
        }
    }

    /// <summary>
    /// Rebuilds the category accordion and the product rows, registers each active product for the
    /// slider, starts all image downloads, and shows the first item.
    /// </summary>
    public void showCategory()
    {

        Checkbutton2.Clear();
        accordian1.Clear();
        // Spaces are removed for the selfie handle, so "Blue Fork" is shown as "@BlueFork".
        string restname = hotres.result.name.Replace(" ", "");
        selfie.restaurantName.GetComponent<Text>().text = "@" + restname;
        Debug.Log("..<<<calling category >>>..");
        foreach (Transform child in acordian.transform)
        {
            if (child)
            {
                Destroy(child.gameObject);
            }
        }

        string resId, rtableId;
        // The table's hid is passed to storerest_tab_Id as the first argument and the table's
        // h_restaurant_id as the second; the local record stores them under those positions.
        resId = hotres.result.table.hid;
        rtableId = hotres.result.table.h_restaurant_id;
        Debug.Log(resId + "--" + rtableId);
        storerest_tab_Id(resId, rtableId);
        for (int i = 0; i < hotres.result.categories.Count; i++)
        {

            // Inactive categories are skipped, but i still counts them. Row names and item entries
            // therefore keep the raw index into hotres.result.categories, which
            // PlaceProductImages, nextFood and prevFood index by.
            if (hotres.result.categories[i].is_active == "0")
            {
                continue;
            }

            GameObject proditem = Instantiate(itemtoCategory);
            proditem.transform.parent = accordion.transform;
            proditem.transform.localScale = new Vector3(1, 1, 1);
            // Opens the first category only when category 0 is itself active.
            if (i == 0)
            {
                proditem.GetComponent<UIAccordionElement>().isOn = true;
            }
            Transform inside = proditem.transform.GetChild(0);
            inside.GetComponent<Text>().text = "  " + hotres.result.categories[i].name; // dynamically change category name
            proditem.name = "Category_" + hotres.result.categories[i].hid;
            proditem.transform.GetChild(0).name = hotres.result.categories[i].name;
            accordian1.Add(proditem);
            categories category = hotres.result.categories[i];
            Checkbutton3.Add(proditem);
            for (int j = 0; j < category.products.Count; j++)
            {
                if (category.products[j].is_active == "0")
                {
                    continue;
                }
                string prodid = category.products[j].hid;
                Debug.Log(prodid);
                string prodName = category.products[j].name;
                string prodprice = category.products[j].price;
                GameObject menuItem = Instantiate(text);
                menuItem.transform.parent = proditem.transform;
                menuItem.transform.localScale = new Vector3(1, 1, 1);

                // This listener runs before the onCategory listener added below. A click first
                // loads the item's images and moves the slider, then refreshes the cart panel for
                // that product.
                menuItem.GetComponent<Button>().onClick.AddListener(() => {
                    //one click view
                    loadImages(menuItem);
                    updateSliderIndex(prodid);
                });


                Transform menuName = menuItem.transform.GetChild(0);
                menuName.GetComponent<Text>().text = category.products[j].name;
                Transform veg_sign = menuItem.transform.GetChild(1);
                if (category.products[j].food_type == "1")
                {
                    veg_sign.GetComponent<RawImage>().texture = veg;
                }
                else
                {
                    veg_sign.GetComponent<RawImage>().texture = non_veg;
                }
                // Encodes the indices for loadImages. For example, category 2 and product 5 give
                // "2_5_menu_<hid>", which splits back to x = 2, y = 5.
                menuItem.name = i + "_" + j + "_menu_" + category.products[j].hid;
                menuItem.transform.GetChild(0).name = category.products[j].name;
                Checkbutton2.Add(menuItem);

                // Each active product is passed to fc.SaveItemList with its hid and raw indices;
                // the slider methods later look entries up in fc.itemList by position and by h_id.
                Models.ItemList itemList = new ItemList();
                itemList.h_id = category.products[j].hid;
                itemList.category_id = i;
                itemList.item_id = j;
                fc.SaveItemList(itemList);
                Button buttonAns1 = menuItem.GetComponent<Button>();
                buttonAns1.onClick.AddListener(() => onCategory(prodid, prodName, prodprice));
                // Replaces the product's model list with the single entry that matches this
                // platform, or with an empty list.
                category.products[j].modals = FindPlatForm(category.products[j].modals);

            }
        }
        // Downloads start for every product image before the first item is shown. currentItem is
        // reset to 0 so that nextFood lands on the first registered item.
        getImages();
        currentItem = 0;
        nextFood();
        fc.DownloadFoodModels("init");
        PlaceProductImages(0,0);
    }

    /// <summary>
    /// Maps the running platform to a model type string and keeps only the first model of that
    /// type. The lower-cased enum name selects the type: "android" gives "1", "iphoneplayer" gives
    /// "2", and every other platform, the editor included, gives "3". The result therefore has zero
    /// or one entries.
    /// </summary>
    List<modals> FindPlatForm(List<modals> modalList)
    {
        List<modals> tmpModals = new List<modals>();
        string modalType = "1";
        RuntimePlatform platform = Application.platform;
        if (platform.ToString().ToLower() == "android")
        {
            modalType = "1";
        }
        else if (Application.platform.ToString().ToLower() == "iphoneplayer")
        {
            modalType = "2";
        }
        else
        {
            modalType = "3";
        }
        foreach (var modal in modalList)
        {
            if (modal.type == modalType)
            {
                tmpModals.Add(modal);
                break;
            }
        }
        return tmpModals;

    }

    /// <summary>
    /// Recovers the category and product indices from the row name that showCategory assigned.
    /// int.Parse throws if the first two segments are not integers.
    /// </summary>
    void loadImages(GameObject item)
    {
        string[] names = item.name.Split('_');
        x = int.Parse(names[0]);
        y = int.Parse(names[1]);
        PlaceProductImages(x, y);
    }

    /// <summary>
    /// Points the FoodController at category i and product j, then requests each of that product's
    /// images. It returns early when either is inactive, but only after the FoodController indices
    /// have already been set.
    /// </summary>
    public void PlaceProductImages(int i , int j)
    {
        fc.currentCategory = i;
        fc.currentFoodItem = j;
        if (hotres.result.categories[i].is_active == "0")
        {
            return;
        }
        if (hotres.result.categories[i].products[j].is_active=="0")
        {
            return;
        }
            productId = hotres.result.categories[i].products[j].hid;
        categories category = hotres.result.categories[i];
        Debug.Log(category.products.Count);
        for (int k = 0; k < hotres.result.categories[i].products[j].images.Count; k++)
        {
            ProductImages pimages = category.products[j].images[k];
            string path = Application.persistentDataPath + "/ImageData/" + pimages.uuid;
            // A uuid that resolves outside the ImageData folder, for example one containing "../",
            // is skipped, so no file path is built from it.
            if (!IsInsideFolder(Application.persistentDataPath + "/ImageData/", path))
            {
                Debug.Log("Invalid image id: " + pimages.uuid);
                continue;
            }

            fc.loadFood("product", "product", Host_url + "api/v1/download/product/" + pimages.uuid, path);
        }
    }

    /// <summary>
    /// Moves the slider to the product with this hid. When the match is at index 3, currentItem
    /// becomes 3 and nextFood raises it to 4 and shows itemList[3]. If no entry matches, nothing
    /// changes.
    /// </summary>
    void updateSliderIndex(string pId)
    {
        for (int i = 0; i < fc.itemList.Count; i++)
        {
            if (pId == fc.itemList[i].h_id)
            {
                currentItem = i;
                nextFood();
                break;
            }
        }
    }

    /// <summary>
    /// If any accordion child is closed, every product row in Checkbutton2 is deactivated,
    /// including rows belonging to open categories; showCategoryItems turns the open ones back on.
    /// </summary>
    public void hideText()
    {
        for (int i = 0; i < acordian.childCount; i++)
        {
            Transform accordian = acordian.GetChild(i);
            bool ison = accordian.GetComponent<UIAccordionElement>().isOn;
            if (!ison)
            {
                for (int j = 0; j < Checkbutton2.Count; j++)
                {

                    Checkbutton2[j].SetActive(false);
                }

            }
        }
    }

    /// <summary>
    /// Reactivates every child of each open accordion element, its header text included.
    /// </summary>
    public void showCategoryItems()
    {
        for (int i = 0; i < accordian1.Count; i++)
        {
            if (accordian1[i].GetComponent<UIAccordionElement>().isOn)
            {
                foreach (Transform child in accordian1[i].transform)
                {
                    child.gameObject.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// Looks up restaurants near a latitude and longitude. For each result it requests that
    /// location's restaurant list and records the location id and restaurant name. With several
    /// results, the last one is the one left in cityId and hotelName for changeText.
    /// </summary>
    public void LocationRes(string lati, string longi)
    {
        //pass lat long data Location(input)


        RestClient.DefaultRequestHeaders["Authorization"] = PlayerPrefs.GetString("token");
        Debug.Log("getting Location");
        usersRoute = apiUrl + "/api/v1/restuarantByAddress?lat=" + lati + "&lng=" + longi;
        RestClient.Get<LocationResponse>(usersRoute).Then(response =>
        {
            Debug.Log(response.ToString());
            location = response;
            Debug.Log(location.result.Count);
            for (int i = 0; i < location.result.Count; i++)
            {
                string locationId = location.result[i].h_location_id;
                string restaurantName = location.result[i].name;
                Debug.Log("location hotel name" + restaurantName);
                getrestaurantlList(locationId);
                cityId = locationId;
                hotelName = restaurantName;
                Debug.Log(hotelName);
                Debug.Log("getting restaurant list");
                Debug.Log("auto populate city name");
            }

        });
    }

    /// <summary>
    /// Mirrors the restaurant into the local database. Products are dropped before the categories
    /// are written, so the product table then holds only this restaurant's products, inactive ones
    /// included.
    /// </summary>
    public void SetRestaurantLocalCopy(RestaurantInfo res)
    {
        LocalDataService dataService = new LocalDataService("goar2.db");
        //1-add rest id name lat long into restaurant local tables 
        var restaurant = new RestaurantInfoLocal();
        restaurant.name = res.name;
        restaurant.hid = res.hid;
        restaurant.h_location_id = res.h_location_id;

        dataService.CreateRestaurant(restaurant);
        dataService.DropProducts();

        //step 2- create categories and save it to db getAll(active=1)
        var categoriesLocalList = new List<categoriesLocal>();
        for (int i = 0; i < res.categories.Count; i++)
        {
            var category = res.categories[i];
            var local = new categoriesLocal();
            local.name = category.name;
            local.short_description = category.short_description;
            local.h_id = category.hid;
            categoriesLocalList.Add(local);
            saveCategoryProduct(category);
        }
        dataService.CreateCategories(categoriesLocalList);
    }
    /// <summary>
    /// Writes one local product row for each product in the category, whether active or not.
    /// getProduct later reads these rows for the slider panel.
    /// </summary>
    void saveCategoryProduct(categories category)
    {
        LocalDataService dataService = new LocalDataService("goar2.db");
        List<productsLocal> lProducts = new List<productsLocal>();
        for (int i = 0; i < category.products.Count; i++)
        {
            Product product = category.products[i];
            productsLocal p = new productsLocal();
            p.name = product.name;
            p.short_description = product.short_description;
            p.price = product.price;
            p.h_id = product.hid;
            lProducts.Add(p);
        }
        dataService.createProducts(lProducts);
    }


    /// <summary>
    /// Fills the dropdown labels from LocationRes's cityId and hotelName. resp and resList must
    /// already be loaded by GET and getrestaurantlList.
    /// </summary>
    public void changeText()
    { //when location name is detected , by default the city name should be populated.
        Debug.Log("auto populating funt called");
        Debug.Log(hotelName);
        for (int i = 0; i < resp.result.Count; i++)
        {
            if (cityId == resp.result[i].hid)
            {
                Debug.Log("comparing cities");
                string Cname = resp.result[i].name;
                ChangePlaceholderText(Cname);
                Debug.Log("auto populate restaurant name");
            }

        }
        for (int i = 0; i < resList.result.Count; i++)
        {
            string resname = resList.result[i].name;
            Debug.Log(resname);
            if (resname == hotelName)
            {
                ChangePlaceholderText1(resname);
            }
        }
    }

    /// <summary>
    /// Loads the 3D model of the item at x and y. After FindPlatForm, index 0 is the only model for
    /// this platform; without one, show3D is switched off.
    /// </summary>
    public void view3D()
    {
        Debug.Log(hotres.result.categories[x].products[y].modals.Count);

        if (hotres.result.categories[x].products[y].modals.Count > 0)
        {
            string url = hotres.result.categories[x].products[y].modals[0].uuid;
            url = Host_url + "api/v1/download/modal/" + url;
            fc.loadModel(url, "load");
            fc.viewCubeBtn.SetActive(true);
        }
        else
        {
            //no model found.
            fc.show3D = false;
        }
    }
    /// <summary>
    /// The id argument is overwritten with the table uuid from the local database. Host_url is
    /// assigned before the status check, and getCategoryList is only reached when status is the
    /// string "true". Otherwise, or on a request error, the QR panel is shown for a new scan.
    /// </summary>
    public void restInfoTable(string id)
    {
        LocalDataService dataService = new LocalDataService("goar2.db");
        id = dataService.getTable().uuid;
        Debug.Log("TABLE ID : " + id);
        usersRoute = apiUrl + "api/v1/restuarantInfoByTable/" + id;
        RestClient.Get<categoryList>(usersRoute).Then(response =>
        {
            hotres = response;
            _temp = response;
            string path = hotres.result.host_url;
            string hotid = hotres.result.hid;
            Host_url=path;
            if (hotres.status == "true")
            {
                getCategoryList(path, hotid);
            }
            else
            {
                Debug.Log("Invalid Table");
                menu.mainCanvas.SetActive(true);
                qrPanel.SetActive(true);                 
            }
        }

        ).Catch(err => {
            //error
            Debug.Log(err.Message);
            menu.mainCanvas.SetActive(true);
            qrPanel.SetActive(true);
        }


        );
    }
    /// <summary>
    /// Waits five seconds and then calls OffOn on cam.
    /// </summary>
    IEnumerator RefreshCamera()
    {
       
        yield return new WaitForSeconds(5);
        cam.OffOn();
    }

    /// <summary>
    /// Records the product for the cart panel and chooses which control to show. A product with no
    /// local order gets the add button and a quantity of "1". One already ordered gets the stepper
    /// showing its stored quantity.
    /// </summary>
    public void onCategory(string prodId, string prodname, string price)
    {
        // This logs the previous productId, since the assignment comes after it.
        Debug.Log(productId);
        LocalDataService dataService = new LocalDataService("goar2.db");
        productId = prodId;
        productName = prodname;
        productPrice = price;
        Debug.Log(productId);

        var order = dataService.getOrder(productId);
        if (order == null)
        {
            //not in db
            Debug.Log("not in db");
            text1.text = "1";
            addtocartPanel.SetActive(true);
            addtocartBtn.SetActive(true);
            incrDecr.SetActive(false);          
            

        }
        else if (order != null)
        {
            Debug.Log(order);           
            if (order.f_id == productId)           
            {
                Debug.Log(order.f_id);
                addtocartPanel.SetActive(true);
                Debug.Log("already added");
                incrDecr.SetActive(true);
                addtocartBtn.SetActive(false);
                text1.text = order.quantity.ToString();
            }

        }
    }
    /// <summary>
    /// Raises the panel count by one and calls CreateOrder once more for the same product; the
    /// stored quantity is whatever LocalDataService keeps for repeated calls.
    /// </summary>
    public void increment()
    {
        int quantity = int.Parse(text1.text);
        int newQuantity = quantity + 1;
        text1.text = newQuantity.ToString();
        LocalDataService dataService = new LocalDataService("goar2.db");
        Models.myOrder myorder = new Models.myOrder();
        myorder.f_id = productId;
        myorder.name = productName;
        myorder.price = int.Parse(productPrice);
        dataService.CreateOrder(myorder);
    }

    /// <summary>
    /// Lowers the panel count and calls ReduceOrder. When the count would reach 0, the add button
    /// returns and the text keeps its old value, which from "1" is the same default onCategory
    /// shows for a new product.
    /// </summary>
    public void decrement()
    {
        int quantity = int.Parse(text1.text);
        int newQuantity = quantity - 1;
        if (newQuantity == 0)
        {
            addtocartBtn.SetActive(true);
            incrDecr.SetActive(false);
        }
        else
        {
            text1.text = newQuantity.ToString();
        }
        LocalDataService dataService = new LocalDataService("goar2.db");
        Models.myOrder myorder = new Models.myOrder();
        myorder.f_id = productId;
        myorder.name = productName;
        myorder.price = int.Parse(productPrice);
        dataService.ReduceOrder(myorder);
    }

    /// <summary>
    /// Cart-list version of increment; it uses the row's Text and the product data captured in
    /// getMyOrderList instead of the panel fields.
    /// </summary>
    public void incrementOrderItem(Text quantityText, string foodId, string Pname, string Pprice)
    {
        Debug.Log("increment on place order");
        Debug.Log(quantityText.text);
        int quantity = int.Parse(quantityText.text);
        Debug.Log(quantity);
        int newQuantity = quantity + 1;
        Debug.Log(newQuantity);
        quantityText.text = newQuantity.ToString();
        Debug.Log(quantityText.text);
        LocalDataService dataService = new LocalDataService("goar2.db");
        Models.myOrder myorder = new Models.myOrder();
        myorder.f_id = foodId;
        myorder.name = Pname;
        myorder.price = int.Parse(Pprice);
        dataService.CreateOrder(myorder);
    }

    /// <summary>
    /// Cart-list decrement. Counts at zero or below show "0" and bring back the add button;
    /// ReduceOrder is called in every case.
    /// </summary>
    public void decrementOrderItem(Text quantityText, string foodId, string Pname, string Pprice)
    {
        Debug.Log("decrement on place order");
        int quantity = int.Parse(quantityText.text);
        int newQuantity = quantity - 1;
        if (newQuantity <= 0)
        {
            addtocartBtn.SetActive(true);
            quantityText.text = "0";
        }
        else
        {
            quantityText.text = newQuantity.ToString();
        }
        LocalDataService dataService = new LocalDataService("goar2.db");
        Models.myOrder myorder = new Models.myOrder();
        Debug.Log(quantityText.text);
        myorder.f_id = foodId;
        myorder.name = Pname;
        myorder.price = int.Parse(Pprice);
        dataService.ReduceOrder(myorder);
    }

    /// <summary>
    /// The id argument is replaced by productId. The panel switches to the stepper and a first
    /// order row is created for the current product.
    /// </summary>
    public void storeMyOrder(string id)
    {
        id = productId;
        Debug.Log("storing id to the db");
        addtocartBtn.SetActive(false);
        incrDecr.SetActive(true);
        LocalDataService dataService = new LocalDataService("goar2.db");
        Models.myOrder myorder = new Models.myOrder();
        myorder.f_id = productId;
        Debug.Log(myorder.f_id);
        myorder.name = productName;
        Debug.Log(myorder.name);
        myorder.price = int.Parse(productPrice);
        dataService.CreateOrder(myorder);
    }

    /// <summary>
    /// With the one-based currentItem, prev appears from the second item on, and next hides on the
    /// last one. For example, with 5 items, currentItem 5 hides next.
    /// </summary>
    public void ManageItemSlider()
    {
        if (currentItem > 1)
        {
            prev.SetActive(true);
        }
        else
        {
            prev.SetActive(false);
        }
        if (fc.itemList.Count == currentItem)
        {
            next.SetActive(false);
        }
        else
        {
            next.SetActive(true);
        }
    }

    /// <summary>
    /// Steps back one item. From currentItem 3 it drops to 2 and shows itemList[1]. x and y are
    /// updated so that view3D targets the new item, and model buttons are hidden when it has no
    /// model.
    /// </summary>
    public void prevFood()
    {

        MainParent.OffOn();
        itemPanel.OffOn();
        fc.refreshFood();
        currentItem -= 1;
        ItemList itemList = fc.itemList[currentItem - 1];
        fc.ProductImages.Clear();
        x = itemList.category_id;
        y = itemList.item_id;
        PlaceProductImages(itemList.category_id, itemList.item_id);
        if (hotres.result.categories[itemList.category_id].products[itemList.item_id].modals.Count == 0)
        {
            fc.show3D = false;
            fc.view3DBtn.SetActive(false);
            fc.viewCubeBtn.SetActive(false);
        }

        string imageUUID;
        if (hotres.result.categories[itemList.category_id].products[itemList.item_id].images.Count > 0)
        {
             imageUUID = hotres.result.categories[itemList.category_id].products[itemList.item_id].images[0].uuid;
        }
        else
        {
             imageUUID = string.Empty;
             // A product without images shows the NoImage texture on face1.
             fc.face1.GetComponent<Renderer>().material.mainTexture = NoImage;
        }
       



        //updating food properties in the panel below
        LocalDataService dataService = new LocalDataService("goar2.db");
        var product = dataService.getProduct(itemList.h_id);
        if (product != null)
        {
            Debug.Log("Done" + product.name);
            itemName.text = product.name;
            itemDesc.text = product.short_description;
            itemPrice.text = product.price;

            Debug.Log(product.name);
            onCategory(product.h_id, product.name, product.price);
        }
        else
        {
            Debug.Log("Nullll");
        }

    }



    /// <summary>
    /// Steps forward one item: from currentItem 0 it rises to 1 and shows itemList[0]. It otherwise
    /// mirrors prevFood, and also passes the product and its first image uuid, or an empty one, to
    /// the selfie UI.
    /// </summary>
    public void nextFood()
    {
        MainParent.OffOn();
        itemPanel.OffOn();
        fc.refreshFood();
        LocalDataService dataService = new LocalDataService("goar2.db");
        currentItem += 1;
        Debug.Log("countt" + fc.itemList.Count);
        ItemList itemList = fc.itemList[currentItem - 1];
        fc.ProductImages.Clear();
        x = itemList.category_id;
        y = itemList.item_id;
        PlaceProductImages(itemList.category_id, itemList.item_id);
        if (hotres.result.categories[itemList.category_id].products[itemList.item_id].modals.Count == 0)
        {
            fc.show3D = false;
            fc.view3DBtn.SetActive(false);
            fc.viewCubeBtn.SetActive(false);
        }

        string imageUUID;
        if (hotres.result.categories[itemList.category_id].products[itemList.item_id].images.Count > 0)
        {
             imageUUID = hotres.result.categories[itemList.category_id].products[itemList.item_id].images[0].uuid;
        }
        else
        {
             imageUUID = string.Empty;
             fc.face1.GetComponent<Renderer>().material.mainTexture = NoImage;
        }




        //updating food properties in the panel below
        var product = dataService.getProduct(itemList.h_id);
        if (product != null)
        {
            itemName.text = product.name;
            itemDesc.text = product.short_description;
            itemPrice.text = product.price;
            selfie.SetSelfieUI(product, imageUUID);
            Debug.Log(product.name);
            onCategory(product.h_id, product.name, product.price);
        }
        else
        {
            Debug.Log("Nullll");
        }

    }

    /// <summary>
    /// Saves the ids passed in as one rest_id record; PlaceOrder reads it back through GetordersId.
    /// </summary>
    public void storerest_tab_Id(string resId, string resTableId)// using rest_id Model and methods.
    {
        LocalDataService dataService = new LocalDataService("goar2.db");
        Models.rest_id restid = new Models.rest_id();
        restid.resta_id = resId;
        restid.resta_table_id = resTableId;
        dataService.CreaterestId(restid);
    }

    /// <summary>
    /// Rebuilds the cart list from local orders. Each row prefab needs the name at child 0, the
    /// price at child 1, and a group at child 2 holding the + button, the - button and the quantity
    /// Text, in that order.
    /// </summary>
    public void getMyOrderList()
    {
        Debug.Log("<<<<getting my cart details>>>>");
        LocalDataService dataService = new LocalDataService("goar2.db");
        var myorders = dataService.Getorders();
        Debug.Log("<<<<got my details>>>>");
        content.transform.Clear();
        foreach (Models.myOrder item in myorders)
        {
            //instantiate
            Debug.Log("<<<<instantiating my cart>>>>");
            GameObject list = Instantiate(myorderPrefab);
            Debug.Log("<<<< my cart>>>>");
            list.transform.parent = content.transform;
            Transform itemname = list.transform.GetChild(0);
            Debug.Log(itemname);
            itemname.GetComponent<Text>().text = (item.name);
            Debug.Log(item.name);
            Transform itemprice = list.transform.GetChild(1);
            itemprice.GetComponent<Text>().text = item.price.ToString();
            Transform itemquantity = list.transform.GetChild(2).GetChild(2);
            itemquantity.GetComponent<Text>().text = item.quantity.ToString();
            // Per-iteration copies, so each row's buttons change their own product.
            var foodId = item.f_id;
            var name = item.name;
            var price = item.price.ToString();
            Text total = itemquantity.GetComponent<Text>();
            Transform incr = list.transform.GetChild(2).GetChild(0);
            Button increment = incr.GetComponent<Button>();
            increment.onClick.AddListener(() => incrementOrderItem(total, foodId, name, price));
            Transform decr = list.transform.GetChild(2).GetChild(1);
            Debug.Log(decr);

            Button decrement = decr.GetComponent<Button>();
            decrement.onClick.AddListener(() => decrementOrderItem(total, foodId, name, price));
        }
    }
    /// <summary>
    /// Posts every local order row that has a non-empty product id, using the table and restaurant
    /// ids from _temp. When the response status is "true", it deletes the local orders, fetches the
    /// placed order by the local table uuid and shows it.
    /// </summary>
    public void PlaceOrder(string url)
    {
        //sending menu to the Link...
        Debug.Log("ohh my god");

        //fetch order details from local DB 
        LocalDataService dataService = new LocalDataService("goar2.db");
        Models.rest_id myId = dataService.GetordersId();
        var myorders = dataService.Getorders();
        po_prod.Clear();

        foreach (var item in myorders)
        {
            Models.post_products product = new Models.post_products();
            product.h_restaurant_product_id = item.f_id;
            product.quantity = item.quantity;
            product.comments = "Test";
            if (item.f_id == string.Empty)
            {
                continue;
            }
            po_prod.Add(product);
        }
        foreach (Models.post_products item in po_prod)
        {
            Debug.Log(item.h_restaurant_product_id);
        }


        // Set as a RestClient default header, so it also applies to later requests.
        RestClient.DefaultRequestHeaders["Content-Type"] = "application/json";
        string orderRoute = Host_url + "api/v1/order";
        Models.orderPost myOrder = new Models.orderPost();
        myOrder.h_restaurant_id = _temp.result.table.h_restaurant_id;
        myOrder.h_restaurant_table_id = _temp.result.table.hid;
        myOrder.products = po_prod;
        RestClient.Post(orderRoute, myOrder).Then(response =>
        {
            Debug.Log("getting response");
            // The untyped Post yields a raw response, so the body is parsed here with JsonUtility.
            Models.orderResponse pordResponse = JsonUtility.FromJson<Models.orderResponse>(response.Text);
            placedorder = pordResponse;
            Debug.Log("successfully posted" + pordResponse.status);
            if (placedorder.status == "true")
            {
                //success
                dataService.Delete();
                Debug.Log("getting confirm status");

                string tableId = dataService.getTable().uuid;
                RestClient.Get<Models.orderResponse>(Host_url + "api/v1/order/" + tableId).Then(response1 =>
                {
                    Debug.Log(response1.ToString());
                    placedorder = response1;
                    Debug.Log(placedorder.result.status);
                    showConfirmList();
                });

            }
        }).Catch(err => {
            Debug.Log(err.Message);
        });
    }


    /// <summary>
    /// Replaces the cart panel with the confirmation list and adds one row per ordered product. A
    /// status of "1" gets a cancel "X" button; any other status shows "cancelled".
    /// </summary>
    public void showConfirmList()
    {
        myorderPanel.SetActive(false);
        confirmPanel.SetActive(true);

        contentForConfirm.transform.Clear();
        for (int i = 0; i < placedorder.result.products.Count; i++)
        {
            Models.resProduct order = placedorder.result.products[i];
            GameObject list = Instantiate(confirmPrefab);
            list.transform.parent = contentForConfirm.transform;
            Transform itemName = list.transform.GetChild(0);
            itemName.GetComponent<Text>().text = order.detail.name;
            Transform itemprice = list.transform.GetChild(1);
            itemprice.GetComponent<Text>().text = "Rs " + order.price;
            Transform itemquantity = list.transform.GetChild(2);
            itemquantity.GetComponent<Text>().text = order.quantity;
            // This local shadows the productId field, so building the list leaves the cart panel's
            // product unchanged.
            string productId = order.hid;
            string restOrderID = order.h_restaurant_order_id;
            string restId = placedorder.result.h_restaurant_id;
            string resttableId = placedorder.result.h_restaurant_table_id;

            Transform buttonText = list.transform.GetChild(3).GetChild(0);
            Text btnText = buttonText.GetComponent<Text>();
            if (placedorder.result.products[i].status == "1")
            {
                btnText.text = "X";
            }
            else
            {
                btnText.text = "cancelled";
            }


            Button button = list.transform.GetChild(3).GetComponent<Button>();
            button.onClick.AddListener(() => cancel(productId, btnText, restId, restOrderID, resttableId));
        }
    }

    /// <summary>
    /// Posts a cancellation for one ordered product. On status "true" the button reads "Cancelled"
    /// and the list is rebuilt from a fresh fetch, this time keyed by _temp's table hid.
    /// </summary>
    public void cancel(string PId, Text buttonText, string restaId, string resOrderId, string reTableId)
    {
        RestClient.DefaultRequestHeaders["Content-Type"] = "application/json";
        Debug.Log(restaId + "-" + reTableId + "-" + resOrderId + "--" + PId);
        string cancelRoute = Host_url + "api/v1/order/cancel";
        Models.cancelPost cancel = new Models.cancelPost();
        cancel.h_restaurant_id = restaId;
        cancel.h_restaurant_table_id = reTableId;
        cancel.h_restaurant_order_id = resOrderId;
        cancel.h_restaurant_order_product_id = PId;
        RestClient.Post(cancelRoute, cancel).Then(response =>
        {
            Debug.Log("getting response");
            Models.cancelResponse cancelresponse = JsonUtility.FromJson<Models.cancelResponse>(response.Text);
            Debug.Log("successfully posted" + cancelresponse.status);
            cancelres = cancelresponse;
            if (cancelres.status == "true")
            {
                buttonText.text = "Cancelled";
                string tableId = _temp.result.table.hid;
                RestClient.Get<Models.orderResponse>(Host_url + "api/v1/order/" + tableId).Then(response1 =>
                {
                    Debug.Log(response1.ToString());
                    placedorder = response1;
                    Debug.Log(placedorder.result.status);
                    showConfirmList();
                });
            }
        }).Catch(err => {
            Debug.Log(err.Message);
        });
    }

    /// <summary>
    /// Starts one download coroutine for every image of every product, inactive ones included, and
    /// they run concurrently. allImages is never cleared here, so it grows with each restaurant
    /// loaded.
    /// </summary>
    public void getImages()
    {
        for (int i = 0; i < hotres.result.categories.Count; i++)
        {
            Models.categories category =  hotres.result.categories[i];
            for (int j = 0; j < category.products.Count; j++)
            {
                Product product = category.products[j];
                for (int k = 0; k < product.images.Count; k++)
                {
                    string uuid = product.images[k].uuid;
                    Debug.Log(uuid);
                    allImages.Add(uuid);
                    string url = Host_url+ "api/v1/download/product/" + uuid;
                    Debug.Log(url);
                    StartCoroutine(downloadAssetImage(url, uuid));
                }
            }
        }
    }

    /// <summary>
    /// Serves an image from the ImageData folder when the file exists. Otherwise it downloads the
    /// image and hands it to saveImage. Either way the texture lands in fc.cacheTex under its URL.
    /// </summary>
    public IEnumerator downloadAssetImage(string url, string uuid)
    {
        string path = Application.persistentDataPath + "/ImageData/" + uuid;
        if (!IsInsideFolder(Application.persistentDataPath + "/ImageData/", path))
        {
            Debug.Log("Invalid image id: " + uuid);
            yield break;
        }
        if (File.Exists(path))
        {
            CacheTextures t = new CacheTextures();
            byte[] byteArray = File.ReadAllBytes(path);
            Debug.Log(byteArray);
            // The 8x8 size is only a start; LoadImage resizes the texture to the decoded image.
            // Yielding the bool just waits one frame.
            Texture2D texture = new Texture2D(8, 8);
            bool isLoaded = texture.LoadImage(byteArray);
            yield return isLoaded;
            t.name = url;
            t.tex = texture;
            fc.cacheTex.Add(t);
            yield break;
        }
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
        // UnityWebRequest does not use RestClient's default headers, so the token is set on this
        // request directly.
        www.SetRequestHeader("Authorization", PlayerPrefs.GetString("token"));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            Texture2D texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
            saveImage(texture, path, url);
        }
        www.Dispose();

    }

    /// <summary>
    /// Resolves both paths to absolute form and requires the file to start with the folder plus
    /// exactly one separator. That stops a sibling such as "ImageDataX" from matching, and makes a
    /// uuid of "../x" fail.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Creates the folder when needed, caches the texture, then writes it as PNG whatever the
    /// server format was. The cache entry is added before the write, so a failed write still leaves
    /// it cached, while a failed encode leaves it uncached.
    /// </summary>
    public void saveImage(Texture2D texture, string path,string url)
    {
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
        }

        try
        {

            byte[] bytes = ImageConversion.EncodeToPNG(texture);
            CacheTextures t = new CacheTextures();
            t.name = url;
            t.tex = texture;
            fc.cacheTex.Add(t);
            File.WriteAllBytes(path, bytes);

        }
        catch (Exception e)
        {
            Debug.LogWarning("Error: " + e.Message);
        }
    }

    /// <summary>
    /// Shows one fixed cached image in testImage if that file exists and logs "error" otherwise.
    /// </summary>
    public IEnumerator Test()
    {
        Debug.Log("Testttttt");
        string path = Application.persistentDataPath + "/ImageData/" + "7f49c860-c45d-491d-b173-925118255443";
        Debug.Log(path);
        if (File.Exists(path))
        {
            byte[] byteArray = File.ReadAllBytes(path);
            Debug.Log(byteArray);
            Texture2D temptex = new Texture2D(8, 8);
            bool tex = temptex.LoadImage(byteArray);
            yield return tex;
            testImage.GetComponent<RawImage>().texture = temptex;
            temptex = null;
        }
        else
            Debug.Log("error");

    }


    /// <summary>
    /// Passes the restaurant's messages to the LoaderGallery's init, before getCategoryList opens
    /// the loading panel.
    /// </summary>
    public void LoadingSlider()
    {
        Debug.Log("Starting loading gallery");
        lg.init(hotres.result.messages);
    }

  
   
}
