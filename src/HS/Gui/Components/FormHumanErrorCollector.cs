/*
 * Builds a fixed-size dialog that shows an error message with the project directory and status.
 * The user's own account of the error goes into the text box read through Description after the
 * dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HS.Gui.Components
{
    /// <summary>Asks the user what went wrong with the project's execution; OK goes on, Cancel stops it.</summary>
    public class FormHumanErrorCollector : Form
    {
        public FormHumanErrorCollector(string projectDirectory, string status, string headline, string message, string extra, bool modal)
        {
            Text = headline;
            ClientSize = new Size(420, 220);
            StartPosition = FormStartPosition.CenterParent;
            // The message, a blank line, "directory: status", then the extra text; e.g. "Stopped",
            // "proj", "run", "x" gives "Stopped\n\nproj: run\nx".
            Label text = new Label { Text = message + "\n\n" + projectDirectory + ": " + status + "\n" + extra, Location = new Point(10, 10), Size = new Size(400, 110) };
            Description = new TextBox { Multiline = true, Location = new Point(10, 125), Size = new Size(400, 55) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(250, 188) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(335, 188) };
            Controls.AddRange(new Control[] { text, Description, ok, cancel });
            // Enter and Escape press OK and Cancel, whose DialogResult values close the form with
            // that result.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>What the user wrote about the error.</summary>
        public TextBox Description { get; }
    }
}
