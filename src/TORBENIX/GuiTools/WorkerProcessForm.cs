using System;
using System.Drawing;
using System.Windows.Forms;
using HS.Services;
using TORBENIX.Core.Support;

namespace TORBENIX.GuiTools
{
    /// <summary>
    /// Shows the text and a progress bar over the owner while the steps run one after the other;
    /// Cancel skips the steps not yet run (the handler's TaskResult is then its TaskCanceled). A step
    /// that fails is logged and the next one runs.
    /// </summary>
    public class WorkerProcessForm : Form
    {
        private readonly ProgressBar _progress = new ProgressBar { Location = new Point(12, 40), Size = new Size(316, 18) };
        private bool _cancelled;

        private WorkerProcessForm(string text, int steps)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 100);
            Text = Support.Application.Name;
            _progress.Maximum = steps;
            Button cancel = new Button { Text = Language.GetString("Cancel"), Location = new Point(253, 66) };
            cancel.Click += (s, e) => _cancelled = true;
            Controls.AddRange(new Control[] { new Label { Text = text, Location = new Point(12, 12), Size = new Size(316, 24) }, _progress, cancel });
        }

        public static void Show(Form owner, MessageIcon icon, object handler, string text, params WorkerProcessDoWorkHandler[] steps)
        {
            using (WorkerProcessForm form = new WorkerProcessForm(text, steps.Length))
            {
                form.Show(owner);
                foreach (WorkerProcessDoWorkHandler step in steps)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (form._cancelled)
                    {
                        if (handler is SupportHandler support)
                            support.TaskResult = support.TaskCanceled;
                        break;
                    }
                    try
                    {
                        step();
                    }
                    catch (Exception e)
                    {
                        DVR.Basics.Log.Write(e);
                    }
                    form._progress.Value++;
                }
                form.Close();
            }
        }
    }
}
