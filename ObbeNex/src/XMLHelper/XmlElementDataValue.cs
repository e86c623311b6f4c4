/*
 * Leaf node that stores one value as the text of a single element; subclasses supply the
 * conversion to and from that text.
 */
using ObbeNex.Base;
using System.Xml.Linq;

namespace ObbeNex.XMLHelper
{
    public abstract class XmlElementDataValue : XmlElementDataBase
    {
        protected abstract string GetValueAsString();
        protected abstract CSuccessResult SetValueFromString(int MainVersion, string Val);

        public XmlElementDataValue(string _Name) : base(_Name)
        {
        }

        /// <summary>
        /// False means the value is always written; subclasses return true to leave out an
        /// unchanged default unless bWriteAll is set.
        /// </summary>
        protected virtual bool IsCurrentDefaultInitialValue()
        {
            return false;
        }
        public override CSuccessResult WriteTo(int MainVersion, XElement Parent, bool bWriteAll)
        {
            if (bWriteAll || !IsCurrentDefaultInitialValue())
            {
                XElement Element = new XElement(m_XmlElementName, GetValueAsString());
                Parent.Add(Element);
            }
            return CSuccessResult.OK();
        }

        public override CSuccessResult ReadFrom(int MainVersion, XElement Parent)
        {
            // Parent is the leaf's own element as passed by XmlElementComplexData.ReadFrom, so its
            // text is the value.
            return SetValueFromString(MainVersion, Parent.Value);
        }
    }
}
