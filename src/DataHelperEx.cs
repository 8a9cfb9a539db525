/*
 * Deep-copies an object by XML-serializing it into memory and reading it back.
 */
using System.IO;
using System.Xml.Serialization;

namespace DataShared
{
    public class DataHelperEx
    {
        public static T CreateDeepCopy<T>(T obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                // The runtime type is used, so a derived object copies as itself; obj must not be
                // null.
                var serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(memoryStream, obj);
                memoryStream.Seek(0, SeekOrigin.Begin);
                return (T)serializer.Deserialize(memoryStream);
            }
        }
    }
}
