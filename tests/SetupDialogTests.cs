using System.Windows.Forms;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    public class SetupDialogTests
    {
        [Fact]
        public void OkSavesTheEditedFields()
        {
            Profiles.Reset("Port", "COM1");
            Telescope telescope = new Telescope();
            using (new Ui(f =>
                {
                    Ui.Find<TextBox>(f, "telescopeNameTextbox").Text = "Backyard Dob";
                    Ui.Find<TextBox>(f, "apertureDiameterTextbox").Text = "0.25";
                    Ui.Find<ComboBox>(f, "interfaceCombo").SelectedItem = "Orion Intelliscope";
                    Ui.Find<ComboBox>(f, "portCombo").Text = "com5";
                    Ui.Find<TextBox>(f, "latDegTextbox").Text = "45";
                    Ui.Find<TextBox>(f, "latMinTextbox").Text = "30";
                    Ui.Find<ComboBox>(f, "latDirCombo").SelectedIndex = 1;
                    f.ValidateChildren();
                    Ui.Press(f, "OK");
                }))
            {
                telescope.SetupDialog();
            }

            Assert.Equal("Backyard Dob", telescope.Name);
            Assert.Equal("Backyard Dob", Profiles.Get("Name"));
            Assert.Equal(0.25, double.Parse(Profiles.Get("ApertureDiameter")));
            Assert.Equal("Orion Intelliscope", Profiles.Get("InterfaceType"));
            Assert.Equal("COM5", Profiles.Get("Port"));
            Assert.Equal(-45.5, telescope.SiteLatitude);
        }

        [Fact]
        public void BadFieldIsRefusedWithItsMessageAndCancelKeepsTheOldValues()
        {
            Profiles.Reset("ApertureDiameter", "0.3");
            Telescope telescope = new Telescope();
            Ui ui = new Ui(f =>
                {
                    Ui.Find<TextBox>(f, "apertureDiameterTextbox").Text = "abc";
                    f.ValidateChildren();
                    Ui.Press(f, "Cancel");
                },
                f => Ui.Press(f, "OK"));
            using (ui)
            {
                telescope.SetupDialog();
            }

            Assert.Contains("Aperture Diameter must greater than 0", ui.Seen[1]);
            Assert.Equal(0.3, telescope.ApertureDiameter);
            Assert.Equal("0.3", Profiles.Get("ApertureDiameter"));
        }
    }
}
