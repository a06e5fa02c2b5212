// Stand-in for Unity's renderer side (UnityEngine): textures keep the image bytes they were given, asset
// bundles are made from downloaded text, and the camera sees the picture that WEBCAM_IMAGE names. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using StbImageSharp;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        internal byte[] bytes = new byte[0];

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Keeps the bytes and reads width and height from the PNG header.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            bytes = data;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(Texture2D tex) => tex.bytes;
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>A bundle downloaded as text: its first line is the bundle's name, and the model it holds has that name.</summary>
    public class AssetBundle : Object
    {
        internal AssetBundle(byte[] data) => name = Encoding.UTF8.GetString(data).Split('\n')[0].Trim();

        public Object LoadAsset(string assetName) => assetName == name ? new GameObject(name, false) : null;
        public T LoadAsset<T>(string assetName) where T : Object => LoadAsset(assetName) as T;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool ready => true;
        public static bool ClearCache() => true;
    }

    public class WWW : AsyncOperation, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            request = UnityWebRequest.Get(url);
            foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
            request.SendWebRequest();
        }

        public override bool isDone => request.isDone;
        public string error => request.error;
        public AssetBundle assetBundle => error == null ? new AssetBundle(request.downloadHandler.data) : null;
        public void Dispose() { }
    }

    /// <summary>The device camera: every frame it sees the picture that the setting WEBCAM_IMAGE names; no file, no frame.</summary>
    public class WebCamTexture : Texture
    {
        Color32[] pixels = new Color32[0];
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            var path = Environment.GetEnvironmentVariable("WEBCAM_IMAGE");
            if (!File.Exists(path)) return;
            var image = ImageResult.FromMemory(File.ReadAllBytes(path), ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            var d = image.Data;
            pixels = Enumerable.Range(0, width * height).Select(i => new Color32(d[4 * i], d[4 * i + 1], d[4 * i + 2], d[4 * i + 3])).ToArray();
        }

        public void Stop() => isPlaying = false;
        public bool didUpdateThisFrame => isPlaying && pixels.Length > 0;
        public Color32[] GetPixels32() => pixels;
    }
}
