/*
 * Lets the user pick one of the requests held in SupportHelper.SavedRequests, then either resume
 * it in the support wizard or remove it. Fill rebuilds the list from that collection after each
 * action and selects the first entry. It enables Resume and Remove only when the list has entries.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HS.Services;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>
    /// The saved support requests (collected and not sent yet): Resume sends the chosen one (the support
    /// wizard's ready and transfer pages), Remove deletes it with its package.
    /// </summary>
    public class SupportRequestsForm : Form
    {
        private readonly SupportRequestListBox _list = new SupportRequestListBox { Name = "RequestList", Location = new Point(8, 8), Size = new Size(424, 220) };
        private readonly Button _resume = new Button { Name = "ResumeButton", Location = new Point(196, 236), Size = new Size(75, 24) };
        private readonly Button _remove = new Button { Name = "RemoveButton", Location = new Point(277, 236), Size = new Size(75, 24) };
        /// <summary>
        /// Close carries DialogResult.Cancel and is the form's CancelButton, so Escape closes the
        /// dialog as well.
        /// </summary>
        private readonly Button _close = new Button { Location = new Point(357, 236), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };

        public SupportRequestsForm()
        {
            Text = Language.GetString("SupportRequestsForm.Title");
            ClientSize = new Size(440, 268);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            _resume.Text = Language.GetString("SupportRequestsForm.Resume");
            _remove.Text = Language.GetString("SupportRequestsForm.Remove");
            _close.Text = Language.GetString("Close");
            _resume.Click += (s, e) => Resume();
            _remove.Click += (s, e) => Remove();
            CancelButton = _close;
            Controls.AddRange(new Control[] { _list, _resume, _remove, _close });
            Fill();
        }

        private SupportRequest Selected => (SupportRequest)_list.SelectedItem;

        private void Fill()
        {
            _list.Items.Clear();
            _list.Items.AddRange(SupportHelper.SavedRequests.ToArray());
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
            _resume.Enabled = _remove.Enabled = _list.Items.Count > 0;
        }

        private void Resume()
        {
            // SupportHelper.Resume takes the chosen request before the wizard is built, and the
            // list is refilled after the modal wizard closes to match what SavedRequests then
            // holds.
            SupportHelper.Resume(Selected);
            using (SupportForm wizard = new SupportForm())
                wizard.ShowDialog(this);
            Fill();
        }

        private void Remove()
        {
            // Removes the request entry, then deletes its SampleFilename package file, and refills
            // the list.
            Selected.RemoveRequest();
            File.Delete(Selected.SampleFilename);
            Fill();
        }
    }
}
