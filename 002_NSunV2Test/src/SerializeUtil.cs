/*
 * Converts any object to indented UTF-8 XML text with XmlSerializer and back again. Serializing
 * uses the object's runtime type, while deserializing uses a type supplied by the caller.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace NSunV2Test
{
    public class SerializeUtil
    {

        public static string Serialiaze(object obj)
        {
            XmlSerializer xmlse = new XmlSerializer(obj.GetType());
            MemoryStream stream = new MemoryStream();
            XmlTextWriter textWriter = new XmlTextWriter(stream, Encoding.UTF8);
            textWriter.Formatting = Formatting.Indented;
            xmlse.Serialize(textWriter, obj);

            // Rewinds the stream after writing, because ReadToEnd reads from the current position
            // and would otherwise return an empty string.
            stream.Seek(0, SeekOrigin.Begin);
            StreamReader streamReader = new StreamReader(stream);
            string s = streamReader.ReadToEnd();
            textWriter.Close();
            stream.Close();
            return s;
        }


        public static object Deserialize(string xml, Type type)
        {
            XmlSerializer xmlse = new XmlSerializer(type);
            StringReader strR = new StringReader(xml);
            return xmlse.Deserialize(strR);
        }
    }
}
