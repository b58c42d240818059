using System;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Cmod;
using TelneVo.Extensions.CL30_ADC;
using Xunit;
using static Tests.Data.SampleData;

namespace Tests.ADC
{
    public class ADCTests : IDisposable
    {
        private readonly CmodComm m_Cmod = CmodComm.Current;
        private readonly CL30_ADC m_Client = new CL30_ADC();
        private readonly Form m_Form = new Form();

        public ADCTests()
        {
            Load(SamplePath("MAX17260.xls"));
            m_Cmod.Scan(CMOD.FTDIMPSSE);
            m_Cmod.Connect(CMOD.FTDIMPSSE, 0);
            Assert.True(m_Client.Prereq("CL30_ADC"));
            m_Client.Initialize();
            m_Form.Controls.Add(m_Client);
            m_Form.Show();
        }

        public void Dispose()
        {
            m_Form.Dispose();
            m_Cmod.Disconnect();
        }

        [Fact]
        public void Convert()
        {
            m_Client.ConvertAll();
            Application.DoEvents();
            foreach (var row in m_Client.Controls[0].Controls.OfType<ExtADCRow>())
                Console.WriteLine(row.Configs["NAME"] + ": " + string.Join(" | ", row.Controls[0].Controls.OfType<Control>().Select(_c => _c.Text)));
            foreach (var l in m_Client.Controls[0].Controls.OfType<Label>()) Console.WriteLine("status: " + l.Text);
        }
    }
}
