/*
 * Wraps a DataTable as UI data whose header, built from the children of the EXTENSION entry,
 * supplies the ID, version, name, default slave and hidden flag. The header is built once in the
 * constructor, and each header-backed property looks its key up again on every read.
 */
using System.Data;
using TelneVo.Library;

namespace TelneVo.Data
{
    public class ExtUIData : UIData<ExtUIData, ExtUIDataItem>, IHideable
    {
        public ExtUIDataHeader Header { get; private set; }

        public string TableName { get; private set; }

        public string ID {get {return Header["ID"];}}
        public string Version { get { return Header["VER"]; } }
        /// <summary>
        /// Resolves the DEFAULT_SLAVE header text against ProgramData.Current on each read, so it
        /// follows whatever program is current at that moment.
        /// </summary>
        public ProgramData.Slave DefaultSlave { get { return ProgramData.Current.Device.Slave(Header["DEFAULT_SLAVE"]); } }

        public override string Name { get { return Header["NAME"]; } }

        /// <summary>
        /// The INVISIBLE header text is turned into the IHideable flag with StringToBool.
        /// </summary>
        public bool Secret { get { return Header["INVISIBLE"].StringToBool(); } }

        public ExtUIData(DataTable dataTable) : base(dataTable)
        {
            TableName = dataTable.TableName;
            // Needs the base constructor to have loaded the table first, because the header reads
            // the EXTENSION item through this object's indexer.
            Header = new ExtUIDataHeader(this["EXTENSION"]);
        }
    }

    public class ExtUIDataItem : UIDataItem<ExtUIData, ExtUIDataItem>
    {
        public ExtUIDataItem(ExtUIData site, ExtUIDataItem parent, string name, string value)
            : base(site, parent, name, value) { }
    }
}
