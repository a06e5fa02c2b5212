/*
 * Serializable reply envelope whose result is a plain string.
 */
using System;

namespace Models
{
    [Serializable]
    public class cancelResponse
    {
        public string status;
        public string code;
        public string message;
        public string result;
    }
}
