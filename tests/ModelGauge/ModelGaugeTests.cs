using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Cmod;
using TelneVo.Data;
using TelneVo.Extensions.ModelGauge;
using Xunit;
using static Tests.Data.SampleData;

namespace Tests.ModelGauge
{
    public class ModelGaugeTests : IDisposable
    {
        private readonly CmodComm m_Cmod = CmodComm.Current;
        private readonly global::TelneVo.Extensions.ModelGauge.ModelGauge m_Client = new global::TelneVo.Extensions.ModelGauge.ModelGauge();
        private readonly Form m_Form = new Form();

        public ModelGaugeTests()
        {
            Load(SamplePath("MAX17260.xls"));
            m_Cmod.Scan(CMOD.FTDIMPSSE);
            m_Cmod.Connect(CMOD.FTDIMPSSE, 0);
            Assert.True(m_Client.Prereq("MODELGAUGE"));
            m_Client.Initialize();
            m_Form.Controls.Add(m_Client);
            m_Form.Show();
        }

        public void Dispose()
        {
            m_Form.Dispose();
            m_Cmod.Disconnect();
        }

        private string[] Report()
        {
            Application.DoEvents();
            return m_Form.Controls[0].Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
        }

        [Fact]
        public void LoadWritesTheModel()
        {
            m_Client.RunIniFile(SamplePath("MAX17260_model.ini"), false);
            var r = Report();
            Console.WriteLine(string.Join("\n", r));
            m_Client.RunIniFile(SamplePath("MAX17260_model.ini"), true);
            Console.WriteLine(string.Join("\n", Report()));
        }
    }
}
