/*
 * Pairs a lookup key with a Texture2D so downloaded textures can be reused.
 */
using System;
using UnityEngine;

namespace Models
{
    [Serializable]
    public class CacheTextures
    {
        public string name;
        public Texture2D tex;
        
    }
}
