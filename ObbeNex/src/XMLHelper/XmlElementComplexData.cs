/*
 * Composite node of the XML mapping: a subclass registers its child nodes in
 * UpdateComponentsForLoadOrSave, and this class writes them under one element or reads them back
 * by upper-cased tag name. The child table is cleared and refilled before every write and every
 * read, so a subclass may register different children for saving, loading or a given version.
 * Writing stops at the first failing child; reading skips empty and unknown elements.
 * XmlLoadAndSaveDirektHelper wraps one existing node as the only child of an XmlLoadAndSave.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ObbeNex.Base;
using ObbeNex.DocView;

namespace ObbeNex.XMLHelper
{
    public abstract class XmlElementComplexData : XmlElementDataBase
    {
        /// <summary>
        /// When true, children go straight into the given parent instead of into a new element
        /// named after this node.
        /// </summary>
        public bool m_bNoExtraParent = false;

        abstract protected void UpdateComponentsForLoadOrSave(bool bSave, int Version);

        /// <summary>
        /// Keyed by each child's upper-cased element name; adding a second child with the same name
        /// replaces the first.
        /// </summary>
        private Dictionary<string, XmlElementDataBase> m_Children = new Dictionary<string, XmlElementDataBase>();

        public XmlElementComplexData(string _Name) : base(_Name)
        {
        }
        public void ClearChildren()
        {
            m_Children.Clear();
        }

        public void AddXmlElement(XmlElementDataBase Item)
        {
            m_Children[Item.m_XmlElementName] = Item;
        }

        public CSuccessResult WriteChildren(int MainVersion, XElement Parent, bool bWriteAll)
        {
            try
            {
                ClearChildren();
                // Must follow ClearChildren: the subclass refills the table here with bSave true.
                UpdateComponentsForLoadOrSave(true, MainVersion);

                CSuccessResult Z;

                foreach (XmlElementDataBase Item in m_Children.Values)
                {
                    Z = Item.WriteTo(MainVersion, Parent, bWriteAll);
                    if (!CSuccessResult.Success(Z))
                    {
                        return Z;
                    }
                }
            }
            catch (Exception x)
            {
                // Only writing catches exceptions; ReadFrom lets them propagate to its caller.
                CObject.TraceDebug(x.StackTrace);
                return CSuccessResult.Fehler("Speichern fehlgeschlagen:", x);
            }
            return CSuccessResult.OK();
        }
        public override CSuccessResult WriteTo(int MainVersion, XElement Parent, bool bWriteAll)
        {
            // An empty name also flattens, because XElement cannot be created with an empty name.
            if (m_bNoExtraParent || string.IsNullOrEmpty(m_XmlElementName))
            {
                return WriteChildren(MainVersion, Parent, bWriteAll);
            }

            XElement NewParent = new XElement(m_XmlElementName);
            Parent.Add(NewParent);
            return WriteChildren(MainVersion, NewParent, bWriteAll);
        }

        public override CSuccessResult ReadFrom(int MainVersion, XElement Parent)
        {
            ClearChildren();
            UpdateComponentsForLoadOrSave(false, MainVersion);
            // Reset runs after the table is refilled, so every registered child is reset,
            // including those whose tags are missing from the XML.
            ResetForRead();

            CSuccessResult Z;

            foreach (XNode item in Parent.Nodes())
            {
                if (item is XElement)
                {
                    XElement ele = item as XElement;
                    // Elements without content are skipped, so their children keep the value from
                    // ResetForRead.
                    if (!ele.IsEmpty)
                    {
                        XmlElementDataBase Comp;
                        // Upper-casing matches the upper-cased keys, e.g. a tag bv1 finds child
                        // BV1.
                        string name = ele.Name.LocalName.ToUpper();

                        if (m_Children.TryGetValue(name, out Comp))
                        {
                            Z = Comp.ReadFrom(MainVersion, ele);
                            if (!CSuccessResult.Success(Z))
                            {
                                return Z;
                            }
                        }
                    }
                }
            }
            return CSuccessResult.OK();
        }
        public override void ResetForRead()
        {
            foreach (KeyValuePair<string, XmlElementDataBase> item in m_Children)
            {
                item.Value.ResetForRead();
            }
        }

        public override string GetAsXMLString(int MainVersion = 1)
        {
            // The base method already creates a root element named after this node; flattening
            // keeps the children from being nested a second time, as in BV inside BV.
            m_bNoExtraParent = true;
            string erg = base.GetAsXMLString(MainVersion);
            m_bNoExtraParent = false;
            return erg;
        }
        public override bool CopyFromViaXml(XmlElementDataBase _Other, int MainVersion = 1)
        {
            XmlElementComplexData Other = _Other as XmlElementComplexData;
            if (Other == null)
            {
                return false;
            }

            // Same reason on the source side: the base copy makes the root, so Other writes its
            // children directly into it.
            Other.m_bNoExtraParent = true;
            bool erg = base.CopyFromViaXml(Other, MainVersion);
            Other.m_bNoExtraParent = false;
            return erg;
        }
    }

    /// <summary>
    /// Lets one node be loaded or saved through XmlLoadAndSave by registering it as the only child,
    /// under the node's own element name.
    /// </summary>
    class XmlLoadAndSaveDirektHelper : XmlLoadAndSave
    {
        private XmlElementDataBase m_Data;
        public XmlLoadAndSaveDirektHelper(XmlElementDataBase _Data) : base(_Data.m_XmlElementName)
        {
            m_Data = _Data;
        }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_Data);
        }
    }
}
