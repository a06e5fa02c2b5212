/*
 * Drives a menu item's display as either a textured cube or a downloaded 3D model, switching
 * between them by toggling the cube and model objects. Images come from web requests carrying a
 * PlayerPrefs token, or from local files, and are routed by the target face's name: restaurant and
 * product images go into lists that Update rotates onto face4 and face1, while slider images are
 * cached on disk and handed to the gallery. Model asset bundles are fetched the same way; display
 * requests instantiate the bundle's prefab under model, while batch "download" requests mark their
 * ItemList entry completed and feed progress to calcPercentage. res must be assigned in the
 * Inspector before Start resolves it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Models;
using SQLite4Unity3d;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class FoodController : MonoBehaviour
{
    /// <summary>
    /// Local SQLite store, opened in Start on the goar2.db file.
    /// </summary>
    private LocalDataService db;

    public GameObject face1;
    public GameObject face2;
    public GameObject face3;
    public GameObject face4;
    public GameObject face5;
    public GameObject cube;
    public GameObject model;
    public GameObject view3DBtn;
    public GameObject viewCubeBtn;
    public int currentCategory;
    public int currentFoodItem;
    public bool show3D;

    public serverResponse res;

    public Texture2D texture;
    public LoaderGallery lg;

    public GameObject restLogo;

    /// <summary>
    /// Textures fetched for face1, keyed by their URL, so loadImagefromPath can show them again
    /// after refreshFood clears ProductImages.
    /// </summary>
    public List<Models.CacheTextures> cacheTex = new List<CacheTextures>();
    /// <summary>
    /// Rotated onto face4 by LoopTextureRestaurantImages; filled by loadImage and loadImagefromPath
    /// and never cleared in this class.
    /// </summary>
    public List<Texture2D> RestaurantImages = new List<Texture2D>();
    /// <summary>
    /// Rotated onto face1 by LoopTextureProduct; refreshFood empties it.
    /// </summary>
    public List<Texture2D> ProductImages = new List<Texture2D>();

    /// <summary>
    /// Next list position to show; each rotation step advances it and wraps to 0 after the last
    /// entry.
    /// </summary>
    public int restaurantImageIndex;
    public int productImageIndex;

    /// <summary>
    /// Renderers of face4 and face1, looked up in Start; the rotation methods swap their main
    /// textures.
    /// </summary>
    private Renderer RestaurantImagesMat;
    private Renderer ProductImageMat;

    [SerializeField]
    private Text percent;

    [SerializeField]
    private ProgressBarCustom progressBar;

    /// <summary>
    /// Accumulated download progress; each downloadModel adds its own 0 to 1 fraction on top of the
    /// value it started from.
    /// </summary>
    private float progress;

    /// <summary>
    /// Models queued by SaveItemList; DownloadFoodModels downloads a leading part of it, and
    /// calcPercentage sums every entry.
    /// </summary>
    public List<ItemList> itemList = new List<ItemList>();

    /// <summary>
    /// How many itemList entries the last DownloadFoodModels pass started; calcPercentage divides
    /// by it.
    /// </summary>
    public int initCount;

    private void Start()
    {
        db = new LocalDataService("goar2.db");
        RestaurantImagesMat = face4.GetComponent<Renderer>();
        ProductImageMat = face1.GetComponent<Renderer>();
        // Replaces the Inspector reference with the serverResponse component on the same
        // GameObject, so res must already point at an object here.
        res = res.GetComponent<serverResponse>();

        progressBar = progressBar.GetComponent<ProgressBarCustom>();
        lg = lg.GetComponent<LoaderGallery>();
    }

    void Update()
    {
        // Each frame queues another delayed call, but the called method's CancelInvoke drops all
        // queued copies, so the face advances about once every 5 seconds (3 for products) rather
        // than once per queued call.
        if (RestaurantImages.Count > 0)
        {
            Invoke("LoopTextureRestaurantImages", 5f);
        }


        if (ProductImages.Count > 0)
        {
            Invoke("LoopTextureProduct", 3f);
        }
    }

    public void showCube()
    {
        cube.SetActive(true);
        model.SetActive(false);
        view3DBtn.SetActive(true);
        viewCubeBtn.SetActive(false);
    }

    /// <summary>
    /// Only type "product" does anything; the face string picks the target face and loader, and an
    /// unmatched face still leaves the cube shown and the model hidden.
    /// </summary>
    public void loadFood(string type, string face, string url, string path1 = null)
    {
        cube.SetActive(true);
        model.SetActive(false);
        if (type == "product")
        {
            if (face == "restaurant_logo")
            {
                StartCoroutine(loadImage(url, face3));
            }
            else if (face == "restaurant_info")
            {
                Debug.Log("info:" + url);
                StartCoroutine(loadImage(url, face2));
            }
            else if (face == "restaurant_image")
            {
                StartCoroutine(loadImage(url, face4));
            }
            else if (face == "product")
            {
                // path1 is a local file path here, while for restaurant_message it is the slider
                // image's uuid.
                StartCoroutine(loadImagefromPath(url, path1, face1));
            }
            else if (face == "restaurant_message")
            {
                StartCoroutine(loadImageInit(url, face4, path1));
            }
        }
    }


    void loadCube()
    {
        RestaurantInfoLocal r = db.getRestaurant("k7");
    }


    public void loadModel(string url, string type, ItemList item = null)
    {
        Debug.Log(url);
        StartCoroutine(downloadModel(url,type, item));
    }

    /// <summary>
    /// Downloads an asset bundle with the legacy WWW API and instantiates its chickensausage prefab
    /// under model; the view switches to model before the error check, so a failed request still
    /// hides the cube.
    /// </summary>
    IEnumerator WaitForReq(string url)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", PlayerPrefs.GetString("token"));
        WWW www = new WWW(url, null, headers);

        yield return www;


        cube.SetActive(false);
        model.SetActive(true);
        AssetBundle bundle = www.assetBundle;
        if (www.error == null)
        {
            GameObject prefab = (GameObject) bundle.LoadAsset("chickensausage");
            prefab = Instantiate(prefab);
            prefab.transform.parent = model.transform;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    IEnumerator loadImage(string url, GameObject face)
    {
        using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(url))
        {
            // The stored token is sent as the raw Authorization header value.
            uwr.SetRequestHeader("Authorization", PlayerPrefs.GetString("token"));
            yield return uwr.SendWebRequest();
            // On failure nothing is added, so rotation keeps showing the textures it already has.
            if (uwr.isNetworkError || uwr.isHttpError)
            {
                Debug.Log(url);
                Debug.Log(uwr.error);
            }
            else
            {
                Texture2D tex = DownloadHandlerTexture.GetContent(uwr);
                // The face's GameObject name, not the reference, decides the destination: face4
                // and face1 images wait for rotation, face3 also updates the logo RawImage, and
                // any other face is textured at once.
                if (face.name == "face4")
                {
                    RestaurantImages.Add(tex);
                }
                else if (face.name == "face1")
                {
                    ProductImages.Add(tex);
                    // Product textures are cached by URL so loadImagefromPath can reuse them
                    // without a new request.
                    CacheTextures data = new CacheTextures();
                    data.name = url;
                    data.tex = tex;
                    cacheTex.Add(data);

                }
                else if (face.name == "face3")
                {
                    restLogo.GetComponent<RawImage>().texture = tex;

                    face.GetComponent<Renderer>().material.mainTexture = tex;
                }
                else
                {
                    face.GetComponent<Renderer>().material.mainTexture = tex;
                }
            }
        }
    }

    /// <summary>
    /// Loads one slider image into the gallery, reading
    /// persistentDataPath/ImageData/Sliders/&lt;uuid&gt; when it exists, and otherwise downloading
    /// it and saving it there for next time.
    /// </summary>
    IEnumerator loadImageInit(string url, GameObject face, string uuid)
    {
        if (File.Exists(Application.persistentDataPath + "/ImageData/Sliders/" + uuid))
        {
            byte[] byteArray = File.ReadAllBytes(Application.persistentDataPath +"/ImageData/Sliders/" +
                                                 uuid);
            Debug.Log(byteArray);
            // The 8x8 size is only a starting size; LoadImage resizes the texture to the decoded
            // image.
            Texture2D texture = new Texture2D(8, 8);
            bool isLoaded = texture.LoadImage(byteArray);
            // Yielding a bool just delays the coroutine by one frame, since LoadImage has already
            // finished synchronously.
            yield return isLoaded;
            lg.galleryImages.Add(texture);
        }
        else
        {
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
            www.SetRequestHeader("Authorization", PlayerPrefs.GetString("token"));
            Debug.Log(www);
            yield return www.Send();

            // On error nothing is written, so the next call for this uuid tries the download
            // again.
            if (www.error != null)
            {
                Debug.Log(www.error);
            }
            else
            {
                Texture2D tex = DownloadHandlerTexture.GetContent(www);
                // CreateDirectory leaves an existing folder untouched, so it can run on every
                // download.
                Directory.CreateDirectory(Application.persistentDataPath + "/ImageData/Sliders/");
                // The texture is re-encoded as PNG whatever format the server sent.
                File.WriteAllBytes(Application.persistentDataPath + "/ImageData/Sliders/" + uuid, ImageConversion.EncodeToPNG(tex));
                lg.galleryImages.Add(tex);
            }
            www.Dispose();
        }
    }

    /// <summary>
    /// Shows the current restaurant image on face4 and advances the index with wraparound: with 3
    /// images the sequence is 0, 1, 2, 0.
    /// </summary>
    void LoopTextureRestaurantImages()
    {
        if (RestaurantImages.Count < 1)
        {
            return;
        }

        RestaurantImagesMat.material.mainTexture = RestaurantImages[restaurantImageIndex];
        if (restaurantImageIndex < RestaurantImages.Count - 1)
        {
            restaurantImageIndex += 1;
        }
        else
        {
            restaurantImageIndex = 0;
        }

        // Cancels every pending call of this method, including the copies Update queued while this
        // one was waiting.
        CancelInvoke("LoopTextureRestaurantImages");
    }

    /// <summary>
    /// Same rotation for product images on face1, every 3 seconds.
    /// </summary>
    void LoopTextureProduct()
    {
        if (ProductImages.Count < 1)
        {
            return;
        }

        ProductImageMat.material.mainTexture = ProductImages[productImageIndex];
        if (productImageIndex < ProductImages.Count - 1)
        {
            productImageIndex += 1;
        }
        else
        {
            productImageIndex = 0;
        }

        CancelInvoke("LoopTextureProduct");
    }

    public void viewModel()
    {
        cube.SetActive(false);
        model.SetActive(true);
        StartCoroutine(LoadModel(string.Empty));
    }

    /// <summary>
    /// Waits until Unity's cache system is ready, then downloads a bundle with WWW and instantiates
    /// its pizza prefab at the scene root rather than under model.
    /// </summary>
    IEnumerator LoadModel(string url)
    {
        while (!Caching.ready)
            yield return null;

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", PlayerPrefs.GetString("token"));
        using (WWW www = new WWW(url, null, headers))
        {
            yield return www;
            Debug.Log(www);
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                yield break;
            }


            AssetBundle myLoadedAssetBundle = www.assetBundle;
            var ins = myLoadedAssetBundle.LoadAsset<GameObject>("pizza");
            Instantiate(ins);
            // Unload(false) frees the bundle but keeps the spawned instance and its loaded assets.
            myLoadedAssetBundle.Unload(false);
        }
    }

    /// <summary>
    /// Downloads a model bundle and reports progress each frame; type "download" only marks item
    /// completed, while any other type switches to the model view and spawns the bundle's prefab.
    /// </summary>
    IEnumerator downloadModel(string url, string type, ItemList item)
    {
        Debug.Log("Downloading Model..............");

        // The extra arguments are the cache version and CRC; a CRC of 0 disables CRC checking, and
        // the version lets Unity serve an already cached copy of the same URL.
        using (UnityWebRequest uwr = UnityWebRequestAssetBundle.GetAssetBundle(url, 98999, 0))
           
        {
            float count = 0f;
            
            uwr.SetRequestHeader("Authorization", PlayerPrefs.GetString("token"));
            uwr.SetRequestHeader("Go-Platform",Application.platform.ToString());
            
            // Not yielded: the loop below polls isDone so it can publish progress every frame.
            uwr.SendWebRequest();
            

            // Progress from earlier downloads is kept, and this request's 0 to 1 fraction is added
            // on top.
            var lastProgress = progress;
            while (!uwr.isDone)
            {
               
                progress = lastProgress + uwr.downloadProgress;
                // download_percentage runs from 0 to 100; for example, a downloadProgress of 0.42
                // becomes 42.
                count = uwr.downloadProgress * 100;
                if (item != null)
                {
                    item.download_percentage = count;
                }

                calcPercentage();
                yield return null;
            }

            // Yielding the finished request just waits one more frame.
            yield return uwr;
            if (item != null)
            {
                item.download_percentage = 100;
            }
            calcPercentage();

            // Display requests switch views before the error check, so a failed download still
            // hides the cube.
            if (type != "download")
            {
                cube.SetActive(false);
                model.SetActive(true);
            }

            if (uwr.isNetworkError || uwr.isHttpError)
            {
                Debug.Log(uwr.error);
            }
            else
            {
                // Get downloaded asset bundle
                AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(uwr);
                
                if (bundle == null)
                {
                    Debug.Log("no asset bundle at " + url);
                }
                else if (type != "download")
                {
                    Debug.Log(bundle.name);
                    // The prefab is looked up by the bundle's own name, so each displayed bundle
                    // needs an asset with that name.
                    GameObject prefab = (GameObject) bundle.LoadAsset(bundle.name);

                    model.transform.Clear();
                    prefab = Instantiate(prefab);

                    prefab.transform.parent = model.transform;
                    // Spawned models are scaled to a tenth of their authored size.
                    prefab.transform.localScale=new Vector3(.1f,.1f,.1f);
                }
                else
                {
                    // DownloadFoodModels passes a list entry here, which is non-null because
                    // SaveItemList already wrote to it.
                    item.download_status = "completed";
                }

                // Unload(false) frees the bundle while keeping any instantiated prefab.
                if (bundle != null) bundle.Unload(false);
                res.MainParent.OffOn();
            }
        }
    }


    /// <summary>
    /// Queues an item for batch download with status "0"; the same item can be queued more than
    /// once.
    /// </summary>
    public void SaveItemList(ItemList item)
    {
        item.download_status = "0";
        itemList.Add(item);
    }

    public void DownloadFoodModels(string loadType)
    {
        Debug.Log(itemList.Count);
        res = res.GetComponent<serverResponse>();
        if (itemList.Count == 0)
        {
            return;
        }

        // Integer math takes 30% rounded down: 7 items give 210 / 100 = 2, and 3 items give 0,
        // which the next check raises to 1.
        initCount = (itemList.Count * 30 / 100);

        if (initCount == 0)
        {
            initCount = 1;
        }

        // "all" overrides the 30% share and starts every queued item.
        if (loadType == "all")
        {
            initCount = itemList.Count;
        }

        // Downloads run side by side, one coroutine per item, and cover the first initCount
        // entries in queue order.
        for (int i = 0; i < initCount; i++)
        {
            // category_id and item_id are used as list positions into hotres's categories and
            // products; items whose product has no modals are skipped.
            if (res.hotres.result.categories[itemList[i].category_id].products[itemList[i].item_id].modals.Count > 0)
            {
                // The first modal's uuid is appended to apiUrl plus api/v1/download/modal/ to form
                // the download URL.
                var url =res.hotres.result.categories[itemList[i].category_id].products[itemList[i].item_id].modals[0].uuid;
                url = res.apiUrl + "api/v1/download/modal/" + url;
                loadModel(url, "download", itemList[i]);
            }
        }
    }


    /// <summary>
    /// Caching.ClearCache returns false while cached files are in use; either branch simply yields
    /// one frame before the result is logged.
    /// </summary>
    IEnumerator ClearCache()
    {
        Debug.Log("Clearing Cache");
        bool res = Caching.ClearCache();
        if (!res)
        {
            yield return null;
        }
        else
        {
            yield return res;
        }
        Debug.Log(res);
    }

    /// <summary>
    /// Sums download_percentage over the whole itemList and divides by initCount: with initCount 3
    /// and three items at 50, the text shows 150 / 3 = 50.
    /// </summary>
    public void calcPercentage()
    {
        float percentage = 0f;
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemList item = itemList[i];
            percentage = percentage + item.download_percentage;
        }

        // Math.Max keeps the divisor at least 1 when no batch has run yet.
        percentage = percentage / Math.Max(initCount, 1);
        // The float is shown unformatted, for example 33.33333.
        percent.text = string.Empty + percentage;
    }

    /// <summary>
    /// Reuses a texture cached under the same URL for face1, then also loads the file at path if it
    /// exists and routes it by face name, as loadImage does.
    /// </summary>
    public IEnumerator loadImagefromPath(string url, string path, GameObject face)
    {
        Debug.Log(face.name);
        Debug.Log(path);
        for (int i = 0; i < cacheTex.Count; i++)
        {
            CacheTextures item = cacheTex[i];
            Debug.Log("Array " + url + "--" + item.name);
            // Only the first cache entry with a matching URL is used.
            if (item.name == url)
            {
                if (face.name == "face1")
                {
                    ProductImages.Add(item.tex);
                    face.GetComponent<Renderer>().material.mainTexture = item.tex;
                }
                       

                break;
            }
        }

        if (File.Exists(path))
        {
            byte[] byteArray = File.ReadAllBytes(path);
            Debug.Log(byteArray);
            Texture2D texture = new Texture2D(8, 8);
            bool isLoaded = texture.LoadImage(byteArray);
            yield return isLoaded;
            // face4 and face1 textures join the rotation lists instead of being shown at once.
            if (face.name == "face4")
            {
                RestaurantImages.Add(texture);
            }
            else if (face.name == "face1")
            {
                ProductImages.Add(texture);
            }
            else
            {
                face.GetComponent<Renderer>().material.mainTexture = texture;
            }
        }
        else
        {
            // A missing file is only logged; any cache hit above stays applied.
            Debug.Log("error");
        }
    }

    /// <summary>
    /// Puts the loading texture on the product face and returns to cube view; cacheTex is kept, so
    /// product images fetched earlier can still be reused.
    /// </summary>
    public void refreshFood()
    {
        face1.GetComponent<Renderer>().material.mainTexture = res.LoadingTexture;
        ProductImages.Clear();
        // Resetting the index keeps the next product rotation inside the emptied list.
        productImageIndex = 0;
        view3DBtn.SetActive(true);
        viewCubeBtn.SetActive(false);
        cube.SetActive(true);
        model.SetActive(false);
    }
}


namespace Models
{
    /// <summary>
    /// Queue entry for batch model downloads, tracked by FoodController.
    /// </summary>
    [Serializable]
    public class ItemList
    {
        public string h_id;
        public string name;
        /// <summary>
        /// Position of the product within its category's product list.
        /// </summary>
        public int item_id;
        /// <summary>
        /// Position of the category within hotres's category list.
        /// </summary>
        public int category_id;
        /// <summary>
        /// "0" when queued and "completed" after a successful batch download.
        /// </summary>
        public string download_status;
        /// <summary>
        /// 0 to 100, updated every frame while the download runs.
        /// </summary>
        public float download_percentage;
    }
}
