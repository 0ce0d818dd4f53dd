/*
 * Converts objects to and from XML with XmlSerializer, writing to a file or a string and reading
 * back from a file or a string. Every method catches all exceptions inside. Failure shows only in
 * the return value: nothing is written, an empty string comes back, or default(T) is returned.
 * Callers must therefore check results for null or empty.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SoltaVo
{
    public class XMLSerializerControl
    {
        /// <summary>
        /// Serialize
        /// </summary>
        public void SerializeObject<T>(T serializableObject, string fileName)
        {
            if (serializableObject == null) { return; }
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // The runtime type is used, so a derived object writes its own members; the
                // readers use typeof(T) instead.
                XmlSerializer serializer = new XmlSerializer(serializableObject.GetType());
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.Serialize(stream, serializableObject);
                    // Rewinds the stream to its start; without this, Load would read from the end
                    // and fail.
                    stream.Position = 0;
                    xmlDocument.Load(stream);
                    xmlDocument.Save(fileName);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Rewinds and reads the whole stream as UTF-8 text; disposing the reader also closes the
        /// passed stream, so it cannot be used afterwards.
        /// </summary>
        public static string StreamToString(Stream stream)
        {
            stream.Position = 0;
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
        /// <summary>
        /// Serialize to string
        /// </summary>
        public string SerializeObject<T>(T serializableObject)
        {
            // A null object yields an empty string, the same value a serialization failure leaves
            // in xml.
            if (serializableObject == null) { return string.Empty; }
            string xml = string.Empty;
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                XmlSerializer serializer = new XmlSerializer(serializableObject.GetType());
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.Serialize(stream, serializableObject);
                    xml = StreamToString(stream);

                }
            }
            catch (Exception ex)
            {
            }
            return xml;
        }
        /// <summary>
        /// Deserialize
        /// </summary>
        public T DeSerializeObject<T>(string fileName)
        {
            // A null or empty path returns default(T) without touching the file system.
            if (string.IsNullOrEmpty(fileName)) { return default(T); }

            T objectOut = default(T);

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                // The loaded text is parsed a second time by the serializer below, through a
                // string reader.
                string xmlString = xmlDocument.OuterXml;

                using (StringReader read = new StringReader(xmlString))
                {

                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    // Prohibit makes any DOCTYPE raise an exception, which the catch turns into
                    // default(T).
                    using (XmlReader reader = new XmlTextReader(read) { DtdProcessing = DtdProcessing.Prohibit })
                    {
                        objectOut = (T)serializer.Deserialize(reader);
                        reader.Close();
                    }


                    read.Close();
                }
            }
            catch (Exception ex)
            {
            }

            return objectOut;
        }
        /// <summary>
        /// Parses XML text directly; a null str makes StringReader throw, which is caught, so it
        /// also returns default(T).
        /// </summary>
        public T DeSerializeObjectFromString<T>(string str)
        {

            T objectOut = default(T);

            try
            {
                XmlDocument xmlDocument = new XmlDocument();

                using (StringReader read = new StringReader(str))
                {

                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    using (XmlReader reader = new XmlTextReader(read) { DtdProcessing = DtdProcessing.Prohibit })
                    {
                        objectOut = (T)serializer.Deserialize(reader);
                        reader.Close();
                    }


                    read.Close();
                }
            }
            catch (Exception ex)
            {
            }

            return objectOut;
        }

    }

}
