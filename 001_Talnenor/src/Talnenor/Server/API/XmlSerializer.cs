/*
 * Wraps the framework XML serializer for a reference type T, turning an object into a loaded
 * XmlDocument and back again. Each call builds a new framework serializer whose unknown-content
 * events only write debug trace lines, so unexpected nodes, elements and attributes are otherwise
 * ignored. The constructor is private, which leaves the static Default field as the way to get an
 * instance, and the class keeps no state between calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Talnenor.Server.API
{
    /// <summary>
    ///  XmlSerializer .
    /// </summary>
    /// <typeparam name="T"> </typeparam>
    public sealed class XmlSerializer<T> where T : class
    {
        /// <summary>
        /// XmlSerializer .
        /// </summary>
        private XmlSerializer()
        {
        }

        /// <summary>
        /// XmlSerializer .
        /// </summary>
        /// <returns>
        ///  XmlSerializer .
        /// </returns>
        private System.Xml.Serialization.XmlSerializer CreateSerializer()
        {
            // A fresh serializer is built per call and the handlers are attached to it, so no
            // event subscription outlives one Serialize or Deserialize.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            serializer.UnknownAttribute += new XmlAttributeEventHandler(OnUnknownAttribute);
            serializer.UnknownElement += new XmlElementEventHandler(OnUnknownElement);
            serializer.UnreferencedObject += new UnreferencedObjectEventHandler(OnUnreferencedObject);
            serializer.UnknownNode += new XmlNodeEventHandler(OnUnknownNode);
            return serializer;
        }

        /// <summary>
        /// Debug.WriteLine is conditional on the DEBUG symbol, so these handlers emit nothing in
        /// builds without it; the category string names the event and T.
        /// </summary>
        private void OnUnknownNode(object sender, XmlNodeEventArgs e)
        {
            Debug.WriteLine(e.Text, "XmlSerializer+OnUnknownNode<" + typeof(T).Name + ">");
        }

        private void OnUnreferencedObject(object sender, UnreferencedObjectEventArgs e)
        {
            Debug.WriteLine("UnreferencedObject = " + e.UnreferencedId + ", UnreferencedObject = " + e.UnreferencedObject.ToString(),
                "XmlSerializer+UnreferencedObject<" + typeof(T).Name + ">");
        }

        /// <summary>
        /// The whole outer XML of the skipped element is traced.
        /// </summary>
        private void OnUnknownElement(object sender, XmlElementEventArgs e)
        {
            Debug.WriteLine(e.Element.OuterXml, "XmlSerializer+UnknownElement<" + typeof(T).Name + ">");
        }

        private void OnUnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            Debug.WriteLine("Name = " + e.Attr.Name + ", Value = " + e.Attr.Value ?? "", "XmlSerializer+UnknownAttribute<" + typeof(T).Name + ">");
        }

        /// <param name="value"> 값. </param>
        /// <returns>
        /// XmlDocument 반환.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">
        /// 해당 값이 null인 경우.
        /// </exception>
        public XmlDocument Serialize(T value)
        {
            XmlDocument doc = null;
            if (null == value)
                throw new ArgumentNullException("value");

            XmlSerializer serializer = CreateSerializer();
            if (null != serializer)
            {
                // The object is written to an in-memory stream, and the XmlDocument is then loaded
                // from those bytes.
                using (Stream stream = new MemoryStream())
                {
                    serializer.Serialize(stream, value);
                    // The stream is rewound to the start, because without this Load would begin at
                    // the end of what was just written.
                    stream.Position = 0;
                    doc = new XmlDocument();
                    doc.Load(stream);
                }
            }
            serializer = null;
            return doc;
        }

        /// <summary>
        ///  T .
        /// </summary>
        /// <param name="Doc"> XmlDocument.</param>
        /// <returns>
        ///  T .
        /// </returns>
        public T Deserialize(XmlDocument Doc)
        {
            T value = null;

            if (null == Doc)
                throw new ArgumentNullException("Doc");

            XmlSerializer serializer = CreateSerializer();
            if (null != serializer)
            {
                // ReadSubtree on a navigator over the whole document gives a reader that starts at
                // the document node.
                XPathNavigator navigator = Doc.CreateNavigator();
                if (null != navigator)
                {
                    using (XmlReader reader = navigator.ReadSubtree())
                    {
                        if (null != reader)
                        {
                            // When the root element is not what the serializer expects for T, null
                            // is returned instead of an exception being raised.
                            if (serializer.CanDeserialize(reader))
                                value = serializer.Deserialize(reader) as T;
                        }
                    }
                }
            }
            serializer = null;
            return value;
        }

        /// <summary>
        /// The constructor is private, so this is the only instance callers can get; it holds no
        /// fields, so it can be shared.
        /// </summary>
        public static readonly XmlSerializer<T> Default = new XmlSerializer<T>();
    }
}
