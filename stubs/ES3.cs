// Replacement for Easy Save 3 (ES3): keys and values in one JSON file, SaveFile.es3 in
// Application.persistentDataPath, read and written on every call. Engine assets are kept by name
// and come back as placeholders of the same name.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    private static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
    {
        Converters = { new AssetConverter() },
        DateParseHandling = DateParseHandling.None
    });

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SaveFile.es3"); }
    }

    public static void Save<T>(string key, T value)
    {
        JObject data = Read();
        data[key] = JToken.FromObject(new Box<T> { value = value }, serializer)["value"];
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, data.ToString());
    }

    public static T Load<T>(string key, T defaultValue)
    {
        JToken token = Read()[key];
        return token == null ? defaultValue : token.ToObject<T>(serializer);
    }

    public static bool KeyExists(string key)
    {
        return Read().ContainsKey(key);
    }

    private static JObject Read()
    {
        return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
    }

    /// <summary>
    /// Lets a null value be written as a JSON null.
    /// </summary>
    private class Box<T>
    {
        public T value;
    }

    private class AssetConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(UnityEngine.Object).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((UnityEngine.Object)value).name);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(objectType);
            asset.name = (string)reader.Value;
            return asset;
        }
    }
}
