using System.Windows.Forms;
using Xunit;

namespace EmgEyeBLE.Tests
{
    /// <summary>
    /// One test a job of JOBS.md, through the program as it starts and joins its parts.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Start_TakesFrameRateAndGainTenthFromTheIni()
        {
            using (var app = new AppHarness("[BluetoothLE]\r\nFrameRate=3\r\nGainTenth=True\r\n"))
            {
                Assert.Equal(400, app.Ui(() => app.Get<Timer>("TimerGraph").Interval));
                ComboBox gain = app.Get<ComboBox>("ComboGain");
                Assert.Equal(new object[] { "x50", "x100", "x250", "x500", "x750", "x1000" },
                             app.Ui(() => { var items = new object[gain.Items.Count]; gain.Items.CopyTo(items, 0); return items; }));
            }
        }
    }
}
