/*
 * Opens the main window, pumps pending messages, checks that it is visible with a menu strip, and
 * checks that Close disposes it.
 */
using System.Windows.Forms;
using Xunit;

namespace TORBENIX.Tests.Main
{
    [Collection("Projects")]
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowOpensAndCloses()
        {
            using (var window = new MainWindow())
            {
                window.Show();
                Application.DoEvents();
                Assert.True(window.Visible);
                Assert.NotNull(window.MainMenuStrip);
                // Closing a form shown modelessly with Show disposes it, which the next assertion
                // relies on.
                window.Close();
                Assert.True(window.IsDisposed);
            }
        }
    }
}
