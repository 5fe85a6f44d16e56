// Stand-in for the backend SDK's JSON library: hands on to Newtonsoft.Json.
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Wooga.Foundation.Json
{
    public static class JsonWrapper
    {
        /// <summary>
        /// Parses the TextAsset at resourcePath as the type; throws when there is none.
        /// </summary>
        public static object LoadJSON(string resourcePath, Type type)
        {
            TextAsset asset = Resources.Load<TextAsset>(resourcePath);
            if (asset == null)
            {
                throw new FileNotFoundException("No JSON resource at " + resourcePath);
            }
            return Deserialize(asset.text, type);
        }

        public static object Deserialize(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }
}
