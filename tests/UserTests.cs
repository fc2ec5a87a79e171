/*
 * Checks helpers of the user namespace: config and language texts reaching a label nested in a
 * panel, seen through a separate Mono run of the test program, a form location kept through
 * SavePosition and then LoadPosition, and binary size text at unit edges.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace XGDExtract.Tests
{
    public class UserTests
    {
        [Fact]
        public void ReadConfigsThenInitGUISetsTheTextsOfControlsInPanels()
        {
            // The test program prints the label text, the $SystemUpdate setting and Message04
            // joined by "|". Trim drops the line end that Console.WriteLine adds.
            Assert.Equal("From :|0|{0} already exists, overwrite it?", Program.RunMono("XGDExtract.Tests.exe", "").Trim());
        }

        [Fact]
        public void SavePositionThenLoadPositionRestoresTheLocation()
        {
            // The XGD folder does not exist yet, so the first LoadPosition returns early and
            // SavePosition has to create it.
            string file = XisoImage.TempDir() + "\\XGD\\forms.ini";
            Form form = new Form() { Name = "FormMain", StartPosition = FormStartPosition.Manual, Location = new Point(123, 45) };
            user.forms.LoadPosition(file, form, true);
            Assert.Equal(new Point(123, 45), form.Location);

            user.forms.SavePosition(file, form);
            // Starting at 1,1 means only the saved Left and Top can move it to 123,45.
            Form restored = new Form() { Name = "FormMain", StartPosition = FormStartPosition.Manual, Location = new Point(1, 1) };
            user.forms.LoadPosition(file, restored, true);

            Assert.Equal(new Point(123, 45), restored.Location);
        }

        [Fact]
        public void FormatSizeBinaryAtUnitBoundaries()
        {
            // Invariant culture makes "F2" use a dot as the decimal separator, and the finally
            // block puts back the old culture.
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("1023 B", user.tools.FormatSizeBinary(1023, 2));
                Assert.Equal("1.00 KiB", user.tools.FormatSizeBinary(1024, 2));
                Assert.Equal("1.50 KiB", user.tools.FormatSizeBinary(1536, 2));
                Assert.Equal("1.00 MiB", user.tools.FormatSizeBinary(1024 * 1024, 2));
                // 2L << 30 divided by 1024 three times is exactly 2, shown with one decimal.
                Assert.Equal("2.0 GiB", user.tools.FormatSizeBinary(2L << 30, 1));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }
    }
}
