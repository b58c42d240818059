/*
 * Builds a named command script from the rows of a DataTable, using the first cell of each row to
 * choose its meaning. A SCRIPT row sets the name, description and secrecy from the second cell,
 * which is parsed by CommaedToDictionary. Each LINE row appends one command line, and all other
 * rows are skipped. Text joins the stored lines back together, one per line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TelneVo.Library;

namespace TelneVo.Data
{
    public class BatchCmd : IHideable, INameable
    {
        public string Name { get; private set; }
        public bool Secret { get; private set; }
        public string Description { get; private set; }

        List<string> m_Lines = new List<string>();
        public string Text
        {
            get
            {
                var ret = new StringBuilder();
                ret.AppendLineRange(m_Lines);
                return ret.ToString();
            }
        }

        public BatchCmd(DataTable dataTable)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                if (row[0].ToString().InsensitivelyEquals("SCRIPT"))
                {
                    // If the table holds several SCRIPT rows, each one overwrites the header
                    // values, so the last one wins.
                    parseHeaderRow(row);
                }
                else if (row[0].ToString().InsensitivelyEquals("LINE"))
                {
                    parseLineRow(row);
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }

        void parseHeaderRow(DataRow dataRow)
        {
            var nameVal = dataRow[1].ToString().CommaedToDictionary();

            Name = nameVal.ContainsKey("NAME") ? nameVal["NAME"] : "";
            Description = nameVal.ContainsKey("DESCRIPTION") ? nameVal["DESCRIPTION"] : "";
            // Secret inverts PUBLIC: PUBLIC=true gives false, and an unparsable PUBLIC falls back
            // to false and so gives true. With no PUBLIC key the command is not secret.
            Secret = nameVal.ContainsKey("PUBLIC") ? !nameVal["PUBLIC"].StringToBool(false) : false;
        }

        void parseLineRow(DataRow dataRow)
        {
            // A row with a single column adds an empty line instead of indexing past the end.
            var cmd = dataRow.ItemArray.Length > 1 ? dataRow[1].ToString() : "";
            // Embedded newlines become spaces so that one LINE row stays exactly one line of Text.
            m_Lines.Add(cmd.ReplaceNewLine(' ').Trim().VerbatimToRegular());
        }
    }
}
