/*
 * Opens the MAX17320 configuration wizard on a freshly simulated chip and checks it through
 * reflection on private controls. It covers the starting page, the values read from the chip, and
 * the memory and status pages. It also checks how the splash screen closes in both its startup and
 * button modes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AlraVio;
using MAX17320;
using Xunit;

namespace Tests.MAX17320
{
    public class WizardTests
    {
        private static ConfigWizard OpenWizard()
        {
            // Each wizard gets a new simulated chip on the shared adapter, so no test sees another
            // test's writes.
            return Program.CreateWizard(new BC15Class(Rig.FreshChip()));
        }

        [Fact]
        public void WizardOpensOnItsFirstPageWithTheChipsValues()
        {
            using (ConfigWizard wizard = OpenWizard())
            {
                Assert.Equal(0, Rig.Get<MaximTabControl>(wizard, "ConfigureTabControl").SelectedIndex);
                Assert.Equal("5.00", Rig.Get<TextBox>(wizard, "ResistorBox").Text);
                Assert.Equal("3000", Rig.Get<TextBox>(wizard, "ModelCellSizeBox").Text);
                Assert.Equal(0xA561, Rig.Get<int[]>(wizard, "Starting")[0x1E]);
            }
        }

        [Fact]
        public void MemoryPageShowsTheNVWordsAndAnEditedWordShowsAsChanged()
        {
            using (ConfigWizard wizard = OpenWizard())
            {
                wizard.Show();
                MaximTabControl tabs = Rig.Get<MaximTabControl>(wizard, "ConfigureTabControl");
                // Page 11 holds the MemBox text boxes, indexed by word; 0x50 shows 3D43, the same
                // word FieldsDecodeInTheWizardsUnits decodes.
                tabs.SelectedIndex = 11;
                TextBox[] memBox = Rig.Get<TextBox[]>(wizard, "MemBox");
                Assert.Equal("FF00", memBox[0x0C].Text);
                Assert.Equal("3D43", memBox[0x50].Text);
                Assert.Equal("0E10", memBox[0x63].Text);

                memBox[6].Text = "1234";
                // Setting Text raises no Leave event, so the handler is called by reflection to
                // take the edit.
                Rig.Call(wizard, "MemBox_Leave", memBox[6], EventArgs.Empty);
                tabs.SelectedIndex = 12;
                TextBox[] status = Rig.Get<TextBox[]>(wizard, "Status");
                Assert.Equal("1234", status[6].Text);
                // On the status page the edited word turns DarkSalmon, while its untouched
                // neighbour stays Moccasin.
                Assert.Equal(Color.DarkSalmon, status[6].BackColor);
                Assert.Equal(Color.Moccasin, status[7].BackColor);
            }
        }

        [Fact]
        public void SplashScreenClosesItselfAfterItsDisplayTime()
        {
            SplashScreen splash = new SplashScreen();
            splash.startup = true;
            splash.displaytime = 300;
            splash.Show();
            Assert.False(Rig.Get<MaximButton>(splash, "SplashBtn").Visible);
            Rig.Get<MaximCheckBox>(splash, "SplashCheckBox").Checked = true;
            Assert.True(splash.disable);
            Stopwatch watch = Stopwatch.StartNew();
            // Messages are pumped for up to five seconds so the 300 ms display timer can fire and
            // close the form.
            while (splash.Visible && watch.ElapsedMilliseconds < 5000)
                Application.DoEvents();
            Assert.False(splash.Visible);

            // A splash screen opened without startup closes at once when its button is clicked.
            SplashScreen about = new SplashScreen();
            about.Show();
            Rig.Get<MaximButton>(about, "SplashBtn").PerformClick();
            Assert.False(about.Visible);
        }
    }
}
