/*
 * Turns an object into XML text with XmlSerializer, using the object's runtime type, and turns
 * text back into a given type. Null or empty text gives default(T) and is not parsed.
 */
using System.IO;
using System.Xml.Serialization;

namespace WelbeVel.Serialize
{
    public static class SerializeToString
    {
        public static string XmlSerializeToString(object value)
        {
            var writer = new StringWriter();
            new XmlSerializer(value.GetType()).Serialize(writer, value);
            return writer.ToString();
        }

        // An empty string gives default(T).
        public static T XmlDeserializeFromString<T>(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return default(T);
            }
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(text));
        }
    }
}
