/*
 * Saves an IXmlable object graph into an XmlDocument and loads it back again. Instances of types
 * the formatter marks as unique get a per-type id in "_xid", so each one is written in full once
 * and every other place holds only a reference. Objects whose writing is put off are queued in
 * DelayedObjs and written later inside a trailing "_xdelayed" element. The two id maps are how
 * object identity is kept: one maps objects to ids while saving, the other maps ids to instances
 * while loading. In flat mode the reader constructor loads only the part before "_xdelayed", and
 * LoadDelayedObjects then streams the rest from the same reader.
 */
using Gartatec.Serializing;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Gartatec.Xmlable
{
    internal class XmlContext : IXmlContext
    {
        /// <summary>
        /// Reserved attribute and element names. "_flat" on the root marks a flat document, "_xid"
        /// holds a unique object's id, "_xref" set to false marks the element that carries the
        /// object's full content, and "_xdelayed" wraps the objects whose writing was put off.
        /// </summary>
        static private readonly string _xmlFlatAttr = "_flat";
        static private readonly string _xmlIdAttr = "_xid";
        static private readonly string _xmlRefAttr = "_xref";
        static private readonly string _xmlSubFileNodeName = "_subFile";
        static private readonly string _xmlSubEntryAttr = "_xzipentry";
        static private readonly string _xmlDelayed = "_xdelayed";

        static public string XmlRefAttr
        {
            get { return _xmlRefAttr; }
        }
        static public string XmlIdAttr
        {
            get { return _xmlIdAttr; }
        }
        static public string XmlSubFileNodeName
        {
            get { return _xmlSubFileNodeName; }
        }
        static public string XmlSubEntryAttr
        {
            get { return _xmlSubEntryAttr; }
        }

        /// <summary>
        /// Save-side record for one unique object. Id is "id" followed by the map's size when the
        /// object is first met, so for each type name the ids run id0, id1 and so on. Serialized
        /// turns true once the full content has been written.
        /// </summary>
        protected class ObjSerializeInfo
        {
            public String Id;
            public bool Serialized;
        }

        /// <summary>
        /// Load-side map from element name to xid to instance, so that every element with the same
        /// id resolves to one shared object.
        /// </summary>
        private Dictionary<string, Dictionary<string, IXmlable>> _xmlIdToObjs = new Dictionary<string, Dictionary<string, IXmlable>>();
        protected Dictionary<string, IXmlable> GetXmlIdToObj(string typeXmlName)
        {
            Dictionary<string, IXmlable> dict = null;
            if (!_xmlIdToObjs.TryGetValue(typeXmlName, out dict))
            {
                dict = new Dictionary<string, IXmlable>();
                _xmlIdToObjs.Add(typeXmlName, dict);
            }

            return dict;
        }

        /// <summary>
        /// Save-side map from xml name to object to its id info. Keys are compared by the objects'
        /// own Equals and GetHashCode.
        /// </summary>
        private Dictionary<string, Dictionary<IXmlable, ObjSerializeInfo>> _objToXmlIds = new Dictionary<string, Dictionary<IXmlable, ObjSerializeInfo>>();
        protected Dictionary<IXmlable, ObjSerializeInfo> GetObjToXmlId(string typeXmlName)
        {
            Dictionary<IXmlable, ObjSerializeInfo> dict = null;
            if (!_objToXmlIds.TryGetValue(typeXmlName, out dict))
            {
                dict = new Dictionary<IXmlable, ObjSerializeInfo>();
                _objToXmlIds.Add(typeXmlName, dict);
            }

            return dict;
        }

        /// <summary>
        /// Queue of objects still to be written. Immediate objects are always popped before lazy
        /// ones, and within each list the most recently added object comes first, because Add uses
        /// AddFirst. The dictionary keeps each object's list node, so Remove and the move from lazy
        /// to immediate don't need a search.
        /// </summary>
        protected class DelayedObjs
        {
            private Dictionary<IXmlable, LinkedListNode<IXmlable>> _dict = new Dictionary<IXmlable, LinkedListNode<IXmlable>>();
            private LinkedList<IXmlable> _lazyObjs = new LinkedList<IXmlable>();
            private LinkedList<IXmlable> _immeObjs = new LinkedList<IXmlable>();

            private LinkedList<IXmlable> GetLinkedList(bool lazy)
            {
                return lazy ? _lazyObjs : _immeObjs;
            }

            private bool IsLazyLevel(LinkedList<IXmlable> lst)
            {
                return lst == _lazyObjs;
            }

            /// <summary>
            /// Adding an object that is not queued yet puts it at the front of its list. Adding an
            /// object already on the lazy list with lazy false moves it to the immediate list. In
            /// every other case a duplicate add changes nothing.
            /// </summary>
            public void Add(IXmlable obj, bool lazy)
            {
                if (obj == null)
                    return;

                LinkedListNode<IXmlable> node = null;
                if (!_dict.TryGetValue(obj, out node))
                {
                    LinkedList<IXmlable> lst = GetLinkedList(lazy);
                    _dict[obj] = lst.AddFirst(obj);
                }
                else if (IsLazyLevel(node.List) && !lazy)
                {
                    LinkedList<IXmlable> lst = GetLinkedList(lazy);
                    _dict[obj] = lst.AddFirst(obj);
                    node.List.Remove(node);
                }
            }

            public void Remove(IXmlable obj)
            {
                if (obj == null)
                    return;

                LinkedListNode<IXmlable> node = null;
                if (!_dict.TryGetValue(obj, out node))
                    return;

                _dict.Remove(obj);
                node.List.Remove(node);
            }

            public bool IsEmpty
            {
                get
                {
                    return (_lazyObjs.First == null) && (_immeObjs.First == null);
                }
            }

            /// <summary>
            /// Returns null when both lists are empty. Otherwise it takes the front of the
            /// immediate list, or of the lazy list if the immediate list is empty, and forgets its
            /// node.
            /// </summary>
            public IXmlable Pop()
            {
                if(IsEmpty)
                    return null;

                LinkedList<IXmlable> lnkedLst = null;

                if(_immeObjs.First != null)
                {
                    lnkedLst = _immeObjs;
                }
                else
                {
                    lnkedLst = _lazyObjs;
                }

                IXmlable val = lnkedLst.First.Value;
                _dict.Remove(val);
                lnkedLst.RemoveFirst();

                return val;
            }
        }

        protected DelayedObjs _delayedObjs = new DelayedObjs();

        private XmlFormatter _xmlFormater;

        private XmlReader _reader;
        private XmlWriter _writer;
        private XmlDocument _doc;

        private bool _flat;
        /// <summary>
        /// Null means the context was built from a document with no direction given, so
        /// CheckSerialising accepts either direction.
        /// </summary>
        private bool? _isSerializing;

        /// <summary>
        /// True only while SaveDelayedObjects runs, so that ToXml allows an object that was already
        /// written to appear again as a reference.
        /// </summary>
        private bool _savingDelayed = false;

        public XmlContext(XmlFormatter xmlFormatter, XmlReader reader)
        {
            
            if(xmlFormatter == null || reader == null)
                throw new ArgumentNullException();

            _xmlFormater = xmlFormatter;
            _reader = reader;
            _isSerializing = false;

            // Skips the declaration and any leading nodes so that the root's attributes can be
            // read.
            while(!(reader.NodeType == XmlNodeType.Element))
                reader.Read();

            // read attribute
            try
            {
                var flatStr = reader.GetAttribute(_xmlFlatAttr);
                // XmlConvert.ToBoolean accepts "true" or "1". An attribute that is missing or
                // can't be parsed leaves _flat false, because the exception is swallowed.
                _flat = !String.IsNullOrEmpty(flatStr) && XmlConvert.ToBoolean(flatStr.Trim().ToLower());
            }catch(Exception)
            {
            }

            _doc = new XmlDocument();
            if(_flat)
            {
                // In flat mode only the part of the input before "_xdelayed" becomes the document,
                // which leaves the reader in place for LoadDelayedObjects.
                _doc.Load(new XmlReaderEnd(reader, r => r.Name == "_xdelayed"));
            }
            else
            {
                _doc.Load(reader);
            }
        }

        public XmlContext(XmlFormatter xmlFormatter, XmlWriter writer, bool flat)
        {
            if (xmlFormatter == null || writer == null)
                throw new ArgumentNullException();

            _xmlFormater = xmlFormatter;
            _writer = writer;
            _isSerializing = true;
            _doc = new XmlDocument();
            _flat = flat;
        }

        public XmlContext(XmlFormatter xmlFormatter, XmlDocument doc, bool? serializing = null)
        {
            if (xmlFormatter == null || doc == null)
                throw new ArgumentNullException();

            _xmlFormater = xmlFormatter;
            _doc = doc;
            _isSerializing = serializing;
            _flat = false;
        }

        public IXmlFormatter Formatter { get { return _xmlFormater; } }

        protected XmlDocument Document { get { return _doc; } }

        public bool? IsSerializing
        {
            get
            {
                return _isSerializing;
            }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        protected void CheckSerialising(bool serializing)
        {
            if ((IsSerializing != null) && !(IsSerializing == serializing))
                throw new XmlableException("Serialize and DeSerialize function calling messed up.");

        }
        public bool IsFlat { get { return _flat; } }

        private XmlElement Root
        {
            get
            {
                return _doc.DocumentElement;
            }
            // Appends the element to the document. XmlDocument allows only one document element,
            // so the setter can succeed only once per context.
            set
            {
                _doc.AppendChild(value);
            }
        }

        public XmlElement CreateElement(string name)
        {
            return _doc.CreateElement(name);
        }

        #region ILoadSave

        public IXmlable Load()
        {
            if (Root == null)
                return null;

            // delayed
            LoadDelayedObjects();

            var obj = FromXml(Root, false);
            var notify = obj as INotifyDeserialized;
            if(notify != null)
                notify.OnDeserialized();

            return obj;
        }

        public void Load(IXmlable xmlable)
        {
            if (Root == null)
                return;

            // Registers the caller's instance under the root's id, so any delayed element that
            // refers back to the root gets this same object. This needs the root type to be unique
            // and the root to carry a non-empty "_xid".
            SetRootObj(xmlable);
            LoadDelayedObjects();

            xmlable.FromXml(Root, this);

            var v = xmlable as INotifyDeserialized;
            if (v != null)
            {
                v.OnDeserialized();
            }
        }

        public void Save(IXmlable xmlable)
        {
            // Passing lazy as false forces the root's content to be written now instead of being
            // queued.
            var ele = ToXml(xmlable, false);
            if(IsFlat)
                ele.SetAttribute(_xmlFlatAttr, XmlConvert.ToString(true));
            Root = ele;
            
            if(IsFlat && _writer!=null)
            {
                // For flat output to a writer, SaveDelayedObjects is given to XmlWriterEnd as a
                // callback, so delayed elements go straight to the writer instead of being added
                // to the in-memory root.
                XmlWriterEnd wrtEnd = new XmlWriterEnd(_writer, w => { SaveDelayedObjects(w); });
                Document.Save(wrtEnd);
            }
            else
            {
                // Without flat streaming, delayed objects are added to the root as an "_xdelayed"
                // child. A context built from a document only fills that document and writes
                // nothing.
                SaveDelayedObjects(null);

                if (_writer != null)
                    Document.Save(_writer);
            }

        }

        #endregion //ILoadSave.

        #region IXmlContext

        /// <summary>
        /// Registers an instance that already exists under an id. The type must be unique, the id
        /// must not be empty, and the id must not be mapped yet, so FromXml will later return this
        /// instance and not create a new one.
        /// </summary>
        public void InitXmlIdObj(string xmlName, string xmlId, IXmlable graph)
        {
            if (String.IsNullOrEmpty(xmlId))
                LogXml.LogAndThrowException("InitXmlIdObj Invalid xml Id: " + xmlId);

            // check id conflict
            XmlableCreator creator;
            bool unique;
            _xmlFormater.GetXmlTypeInfo(xmlName, out creator, out unique);
            if (!unique)
                LogXml.LogAndThrowException("InitXmlIdObj requires unique class. " + xmlName);

            var dict = GetXmlIdToObj(xmlName);
            if (dict.ContainsKey(xmlId))
                LogXml.LogAndThrowException("InitXmlIdObj the target object has been loaded.");

            dict[xmlId] = graph;
        }

        public void InitXmlIdObj(XmlElement ele, IXmlable graph)
        {
            if (ele == null || graph == null)
                return;

            InitXmlIdObj(ele.Name, ele.GetAttribute(_xmlIdAttr), graph);
        }

        #endregion //IXmlContext.

        #region protected Interface
        protected void SetRootObj(IXmlable graph)
        {
            InitXmlIdObj(Root, graph);
        }

        public virtual IXmlable FromXml(XmlElement xmlEle, bool delayed)
        {
            if (xmlEle == null)
                return null;

            XmlableCreator creator = null;
            bool unique = false;
            // An unknown tag quietly gives null when the formatter ignores invalid tags or when
            // the element is delayed. Otherwise it goes to LogXml.LogAndThrowException.
            if (!_xmlFormater.GetXmlTypeInfo(xmlEle.Name, out creator, out unique))
            {
                if (_xmlFormater.IgnoreInvalidTag || delayed)
                    return null;
                else
                    LogXml.LogAndThrowException("Unknown tag name:" + xmlEle.Name);
            }

            if (creator == null)
            {
                LogXml.LogAndThrowException("could not load " + xmlEle.Name);
                return null;
            }

            // for Unique resource
            IXmlable graph = null;
            if (unique)
            {
                string xid = xmlEle.GetAttribute(_xmlIdAttr);
                // A unique element without "_xid" falls through and is built as a new instance,
                // the same as a non-unique one.
                if (!String.IsNullOrEmpty(xid))
                {
                    var dict = GetXmlIdToObj(xmlEle.Name);
                    if (!dict.TryGetValue(xid, out graph))
                    {
                        graph = creator();
                        dict.Add(xid, graph);
                    }

                    // Only an element with "_xref" set to false fills the shared instance. A
                    // reference element, where the attribute is absent or true, returns the
                    // instance as it is, and it may still be empty until its full element is read.
                    bool? xref = XmlToolkit.GetAttributeAsBool(xmlEle, _xmlRefAttr);
                    if (xref != null && !(bool)xref)
                    {
                        graph.FromXml(xmlEle, this);
                        _xmlFormater.OnDeserialized(xmlEle, graph);

                    }
                    return graph;
                }
            }

            if (graph == null)
                graph = creator();

            graph.FromXml(xmlEle, this);
            _xmlFormater.OnDeserialized(xmlEle, graph);

            return graph;
        }

        public virtual XmlElement ToXml(IXmlable xmlable, bool? lazy = null)
        {
            if (xmlable == null)
                return null;

            string xmlname = null;
            bool unique = false;
            bool onlyRefbyOwner = false;
            bool autoLazy = false;
            if (!_xmlFormater.GetTypeXmlInfo(xmlable.GetType(), out xmlname, out unique, out onlyRefbyOwner, out autoLazy))
                LogXml.LogAndThrowException("could not find the Xmlable information of " + xmlable.GetType().ToString());

            bool bDelay;
            // Auto-lazy types must be unique, must not be owner-only, and must be called with lazy
            // null. The first time such an object is met it is written inline, and after that it
            // is only referenced.
            if (autoLazy && ((lazy != null) || !unique || onlyRefbyOwner))
            {
                string msg = "Auto-lazy types should be unique, can not be onlyRefbyOwner, can only ToXml with null lazy. " + xmlable.GetType().ToString();
                LogXml.LogAndThrowException(msg);
            }

            if (lazy == null)
            {
                // With no lazy flag, unique objects in flat mode are delayed. For example, a flat
                // save that meets a unique type twice writes two bare elements with _xid="id0",
                // queues the object once, and writes its content in "_xdelayed" later.
                bDelay = IsFlat && unique;
            }
            else
            {
                bDelay = (bool)lazy;
            }

            if (onlyRefbyOwner && (lazy == true))
            {
                string msg = xmlable.GetType().ToString() + " can only be referred its owner.";
                LogXml.LogAndThrowException(msg);
            }

            if (String.IsNullOrEmpty(xmlname))
                return null;

            XmlElement ele = CreateElement(xmlname);

            if (unique)
            {
                var dict = GetObjToXmlId(xmlname);

                ObjSerializeInfo info = null;
                if (!dict.TryGetValue(xmlable, out info))
                {
                    info = new ObjSerializeInfo();
                    // Entries are never removed, so using the count as the id keeps ids distinct
                    // within one xml name.
                    info.Id = "id" + dict.Count;
                    info.Serialized = false;

                    dict[xmlable] = info;

                    if (autoLazy)
                        bDelay = false;
                }
                else
                {
                    if (autoLazy)
                        bDelay = true;
                }

                XmlToolkit.SetAttribute(ele, _xmlIdAttr, info.Id);
                // An object whose content is already written appears only as an "_xid" reference.
                // Meeting it again outside delayed saving, without lazy true and without
                // auto-lazy, means two owners, and that goes to LogAndThrowException.
                if (info.Serialized)
                {
                    // Ignore when saving delayed objects, lazy from input arg only.
                    if (!(_savingDelayed || lazy == true) && !autoLazy)
                    {
                        string msg = "Tried to serialize an object 2 times by owner. please check object ownership." + xmlname;
                        LogXml.LogAndThrowException(msg);
                    }
                }
                else
                {
                    if (bDelay)
                    {
                        // The queued object is filed as lazy only when lazy was explicitly true.
                        // The element written here is a bare reference with no "_xref".
                        _delayedObjs.Add(xmlable, lazy == true);
                    }
                    else
                    {
                        XmlToolkit.SetAttribute(ele, _xmlRefAttr, false);
                        // The object is taken off the queue and marked as written before its own
                        // ToXml runs. A later path back to this object during that call therefore
                        // sees it as already written and does not write it a second time.
                        _delayedObjs.Remove(xmlable);
                        info.Serialized = true;

                        xmlable.ToXml(ele, this);

                    }
                }

            }
            else
            {
                // Not unique.
                if (lazy == true)
                {
                    string msg = "Non-unique object can not be serialized with lazy flag.";
                    LogXml.LogAndThrowException(msg);
                }

                // Non-unique objects carry no id and are written inline every time they are met.
                xmlable.ToXml(ele, this);

            }

            _xmlFormater.OnSerialized(ele, xmlable);

            return ele;
        }

        protected virtual void LoadDelayedObjects()
        {
            if (IsFlat && _reader != null)
            {
                XmlReader reader = _reader;
                // Moves the reader to the "_xdelayed" node that the constructor's XmlReaderEnd
                // stopped at.
                while (reader.Name != "_xdelayed" && !reader.EOF)
                    reader.Read();

                if (!reader.EOF || reader.NodeType != XmlNodeType.Element)
                {
                    reader.Read();
                }

                if (reader.EOF)
                    return;

                // The depth of the first delayed child bounds the XmlReaderEnd wrapper. Reset is
                // called after each element so that each sibling is read as its own subtree.
                int depth = reader.Depth;
                XmlReaderEnd xmlreaderEnd = new XmlReaderEnd(reader, r => r.Depth <= depth);
                while (!reader.EOF)
                {
                    while (reader.NodeType != XmlNodeType.Element && reader.Read())
                    { }

                    if (reader.EOF)
                    {
                        break;
                    }
                    XmlElement ele = LoadElement(Document, xmlreaderEnd);
                    xmlreaderEnd.Reset();
                    // Delayed is passed as true, so delayed elements with unknown tags are skipped
                    // and do not throw.
                    FromXml(ele, true);
                }
            }
            else
            {
                if (Root == null)
                    return;

                // delayed
                XmlElement ele = Root[_xmlDelayed]?.FirstChild as XmlElement;
                while (ele != null)
                {
                    FromXml(ele, true);
                    ele = ele.NextSibling as XmlElement;
                }
            }
        }

        /// <summary>
        /// Rebuilds one element subtree from reader events, keeping elements and attributes only,
        /// because text and other node types fall outside the switch. lastEle is the innermost open
        /// element. The top element has no parent because it is never added to the document, and
        /// that is how its end tag is recognised. An empty top element advances the reader and
        /// returns at once. An end tag seen before any element gives null.
        /// </summary>
        XmlElement LoadElement(XmlDocument doc, XmlReader reader)
        {
            XmlElement lastEle = null;
            do
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        bool bEmpty = reader.IsEmptyElement;
                        XmlElement xmlEle = doc.CreateElement(reader.Name);
                        xmlEle.IsEmpty = bEmpty;
                        if (reader.MoveToFirstAttribute())
                        {
                            do
                            {
                                xmlEle.SetAttribute(reader.Name, reader.Value);
                            } while (reader.MoveToNextAttribute());
                            reader.MoveToElement();
                        }
                        if (lastEle != null)
                            lastEle.AppendChild(xmlEle);

                        if (!bEmpty)
                            lastEle = xmlEle;
                        else if (lastEle == null)
                        {
                            reader.Read();
                            return xmlEle;
                        }


                        break;
                    case XmlNodeType.EndElement:
                        if (lastEle == null)
                            return null;

                        if (lastEle.ParentNode == null)
                            return lastEle;
                        lastEle = lastEle.ParentNode as XmlElement;
                        break;
                }
            } while (reader.Read());

            return lastEle;
        }

        protected virtual void SaveDelayedObjects(XmlWriter writer)
        {
            XmlElement root = Root;
            if (root == null)
                return;

            // The flag is cleared in finally, so a throw while writing delayed objects doesn't
            // leave ToXml allowing repeats.
            _savingDelayed = true;
            try
            {
                if(writer == null)
                {
                    XmlElement delayed = CreateElement(_xmlDelayed);
                    ProcessDelays(e=> { delayed.AppendChild(e); });
                    // The in-memory "_xdelayed" element is added only when it has children. The
                    // writer path below always writes the element, even when it is empty.
                    if (delayed.ChildNodes.Count != 0)
                        root.AppendChild(delayed);
                }
                else // use XmlWriter, especially for stream write.
                {
                    // _xdelayed
                    writer.WriteStartElement(_xmlDelayed);
                    ProcessDelays(e => { e.WriteTo(writer); });
                    writer.WriteEndElement();
                }
            }
            finally { _savingDelayed = false; }
        }

        private delegate void ProcessDelayEle(XmlElement ele);

        /// <summary>
        /// Runs until the queue is empty, because writing one delayed object can queue more. Each
        /// object is passed with lazy false, so its full content is written here.
        /// </summary>
        private void ProcessDelays(ProcessDelayEle eleFun)
        {
            while (!_delayedObjs.IsEmpty)
            {
                IXmlable objToSave = _delayedObjs.Pop();

                XmlElement delayedEle = ToXml(objToSave, false);
                eleFun(delayedEle);
            }
        }

        #endregion //protected Interface
    }
}
