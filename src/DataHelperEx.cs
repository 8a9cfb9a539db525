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
                var formatter = new XmlSerializer(obj.GetType());
                formatter.Serialize(memoryStream, obj);
                memoryStream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(memoryStream);
            }
        }
    }
}
