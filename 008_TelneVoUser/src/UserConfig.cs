/*
 * Represents one named section of the configuration as two XML layers: a default section copied
 * from an embedded resource, and a user section that holds overrides. Reads through the indexer
 * prefer the user layer and fall back to the default. Writes go only to the user layer and then
 * ask the owning collection to save. Static helpers parse a file into section and item
 * dictionaries keyed by the upper-cased key attribute. They also write each section's chosen layer
 * under one body element, skipping no-save sections. Attributes on the default section (no-reset,
 * no-load, no-save, no-save-usr) turn off reset, default loading and saving for that section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using TelneVo.Library;
namespace TelneVo.User
{
    public class UserConfig : INameable
    {
        private const string BodyElementXName = "body";
        private const string SectionElementXName = "section";
        private const string ItemElementXName = "item";
        private const string KeyAttributeXName = "key";
        /// <summary>
        /// Private copy of the matching default section. It is null when the resource has no
        /// section with this name, and then GetAttrValue returns null for every attribute.
        /// </summary>
        private XElement m_DefRoot;
        /// <summary>
        /// User overrides, created lazily on the first effective write and set back to null by
        /// reset.
        /// </summary>
        private XElement m_UsrRoot;

        #region Static members
        internal static void Reset(IEnumerable<UserConfig> usrCfgs)
            => usrCfgs.ForEach(_usrCfg => _usrCfg.reset()); 
        internal static void WriteXDoc(IEnumerable<UserConfig> usrCfgs, String filepath)
        {
            var settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = String.Empty.PadLeft(4);
            settings.NewLineChars = Environment.NewLine;
            settings.NewLineOnAttributes = false;
            using (var xmlWriter = XmlWriter.Create(filepath, settings))
            {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement(BodyElementXName);
                foreach (var usrCfg in usrCfgs) usrCfg.writeXDoc(xmlWriter);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
            }
        }
        internal static Dictionary<String, Dictionary<String, String>> ParseXDoc(Stream stream)
            => parseXDoc(stream).ToArray().ToDictionary();
        /// <summary>
        /// Items without a meaningful value are dropped by getItems before the dictionary is built.
        /// Two items with the same upper-cased key, or an item without a key attribute, make
        /// ToDictionary throw.
        /// </summary>
        private static IEnumerable<KeyValuePair<String, Dictionary<String, String>>> parseXDoc(Stream stream)
        {
            foreach (var section in getSections(stream))
            {
                var key = getElementName(section);
                var items = getItems(section);
                yield return new KeyValuePair<String, Dictionary<String, String>>(
                    key, items.ToDictionary(_item => getElementName(_item), _item => _item.Value)
                    );
            }
        }
        private static IEnumerable<XElement> getSections(Stream stream)
        {
            // A null stream, or a document without a body element, yields no sections instead of
            // throwing.
            var xdoc = stream == null ? null : XDocument.Load(stream);
            var body = xdoc == null ? null : xdoc.Element(BodyElementXName);
            return body != null ? body.Elements(SectionElementXName) : new XElement[0];
        }
        private static string getElementName(XElement element)
        {
            var keyAttr = element == null ? null : element.Attribute(KeyAttributeXName);
            // Keys are upper-cased here and in setElementName, so "Mode" and "MODE" resolve to the
            // same item. A missing key attribute gives null.
            return keyAttr == null ? null : keyAttr.Value.ToUpperInvariant();
        }
        private static void setElementName(XElement element, String name)
        {
            if (element == null) return;
            if (name.IsMeaningful())
                element.SetAttributeValue(KeyAttributeXName, name.ToUpperInvariant());
            else
            {
                var keyAttr = element.Attribute(KeyAttributeXName);
                if (keyAttr != null) keyAttr.Remove();
            }
        }
        private static IEnumerable<XElement> elementsNamed(IEnumerable<XElement> sources, String name)
            => sources.Where(_source => getElementName(_source).InsensitivelyEquals(name));
        private static IEnumerable<XElement> getItems(XElement root)
            => root != null ? root.Elements(ItemElementXName).Where(_element => _element.Value.IsMeaningful()) : new XElement[0];
        /// <summary>
        /// SingleOrDefault throws when two items in one layer carry the same name.
        /// </summary>
        private static XElement getItem(XElement root, String itemName)
            => elementsNamed(getItems(root), itemName).SingleOrDefault();
        #endregion

        #region Properties
        protected IEnumerable<XElement> DefItems => getItems(m_DefRoot);
        protected IEnumerable<XElement> UsrItems => getItems(m_UsrRoot);
        protected UserConfigCollection Parent { get; private set; }
        public String Name { get; private set; }
        public bool NoReset => SyntaxTool.StringToBool(GetAttrValue("no-reset"), false);
        public bool NoLoadDef => SyntaxTool.StringToBool(GetAttrValue("no-load"), false);
        public bool NoSave => SyntaxTool.StringToBool(GetAttrValue("no-save"), false);
        public bool NoSaveUsr => SyntaxTool.StringToBool(GetAttrValue("no-save-usr"), false);
        /// <summary>
        /// Both layers' keys are upper-cased, so Distinct collapses an item that is present in
        /// both.
        /// </summary>
        public IEnumerable<String> ItemNames => DefItems.Concat(UsrItems).Select(_item => getElementName(_item)).Distinct();
        public String this[String itemName]
        {
            get
            {
                var item = getItem(m_UsrRoot, itemName) ?? getItem(m_DefRoot, itemName);
                return item != null ? item.Value : null;
            }
            set
            {
                // Compares against the effective value, so assigning what the default already
                // holds does nothing, and null counts as equal to empty. Assigning null or empty
                // can at most remove a user item; if a default exists, it still shows through
                // afterwards.
                if ((this[itemName] ?? String.Empty).InsensitivelyEquals(value ?? String.Empty)) return;
                if (m_UsrRoot == null)
                {
                    m_UsrRoot = new XElement(SectionElementXName);
                    setElementName(m_UsrRoot, Name);
                }
                var item = getItem(m_UsrRoot, itemName);
                if (value.IsMeaningful())
                {
                    if (item == null)
                    {
                        item = new XElement(ItemElementXName);
                        setElementName(item, itemName);
                        m_UsrRoot.Add(item);
                    }
                    item.Value = value;
                }
                else if (item != null) item.Remove();
                // Runs even when nothing was added or removed, for example when clearing an item
                // that only the default layer has.
                notifyUsrChangedToParent();
            }
        }
        #endregion

        internal UserConfig(UserConfigCollection parent, String name)
        {
            Parent = parent;
            Name = name;
            using (var memoryStream = new MemoryStream(Properties.Resources.DEFAULT_CFG))
            {
                var defSection = elementsNamed(getSections(memoryStream), Name).SingleOrDefault();
                // Copying detaches the section from the temporary document loaded from the
                // resource.
                m_DefRoot = defSection == null ? null : new XElement(defSection);
            }
            // RemoveNodes drops the default items but keeps the section's attributes, so the no-*
            // flags still apply.
            if (m_DefRoot != null && NoLoadDef) m_DefRoot.RemoveNodes();
        }
        public String GetAttrValue(String attrXName)
        {
            var attr = m_DefRoot == null ? null : m_DefRoot.Attribute(attrXName);
            return attr != null ? attr.Value : null;
        }
        public String GetItemAttrValue(String itemName, String attrXName)
        {
            var item = getItem(m_DefRoot, itemName);
            var attr = item == null ? null : item.Attribute(attrXName);
            return attr != null ? attr.Value : null;
        }
        public void Override(IEnumerable<KeyValuePair<String, String>> ovrs)
        {
            // Each assignment calls Parent.Save. While the flag keeps the collection's tap
            // suspended, those calls only count a pending save.
            using (Parent.GetSaveSuspensionOneTimeFlag())
                foreach (var ovr in ovrs) this[ovr.Key] = ovr.Value;
        }
        protected bool IsDefOverridden(String itemName)
        {
            var defElement = getItem(m_DefRoot, itemName);
            // An item with no default counts as overridden, and one with a default but no user
            // value does not. Otherwise the two values are compared with InsensitivelyNotEquals.
            if (defElement == null) return true;
            var usrElement = getItem(m_UsrRoot, itemName);
            if (usrElement == null) return false;
            return defElement.Value.InsensitivelyNotEquals(usrElement.Value);
        }
        protected Int32? ItemValueToInt32(String itemName)
        {
            var text = this[itemName];
            return text.IsMeaningful() ? text.ConvertSigned() : default(Int32?);
        }
        private void notifyUsrChangedToParent()
        {
            if (NoSave || NoSaveUsr) return;
            Parent.Save();
        }
        private void reset()
        {
            if (NoReset) return;
            // Only a non-empty user layer triggers a save; dropping an empty one changes nothing
            // on disk.
            if (m_UsrRoot != null && m_UsrRoot.Elements().NotEmpty())
            {
                m_UsrRoot = null;
                notifyUsrChangedToParent();
            }
            else m_UsrRoot = null;
        }
        private void writeXDoc(XmlWriter xmlWriter)
        {
            if (NoSave) return;
            // With no-save-usr the default items are written instead of the user ones, so user
            // changes to that section never reach the file.
            if (NoSaveUsr)
                writeXDoc(xmlWriter, DefItems);
            else
                writeXDoc(xmlWriter, UsrItems);
        }
        private void writeXDoc(XmlWriter xmlWriter, IEnumerable<XElement> items)
        {
            var root = new XElement(SectionElementXName);
            setElementName(root, Name);
            // The items already belong to a layer, so XContainer.Add inserts copies and both
            // layers stay unchanged.
            root.Add(items.ToArray());
            // A section without a user layer is still written, as an empty section that carries
            // only its key.
            root.WriteTo(xmlWriter);
        }
    }
}
