using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TORBENIX.Tests.Support
{
    /// <summary>Drives the support dialogs: acts on a form of this thread once it shows, pumps messages, calls the helpers' internal steps.</summary>
    internal static class SupportUi
    {
        /// <summary>Runs the action on the first visible form of type T of this thread opened after the call (ready, when given) once it shows.</summary>
        public static void WhenShown<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            Form[] open = Application.OpenForms.Cast<Form>().ToArray();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !open.Contains(f) && !f.InvokeRequired && (ready == null || ready(f)));
                if (form == null)
                    return;
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        /// <summary>Closes the next message box (a form of Windows Forms itself) and gives back its text (a string field of the box equal to one of the texts).</summary>
        public static Func<string> CloseMessage()
        {
            string text = null;
            WhenShown<Form>(box =>
            {
                text = string.Join("\n", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)));
                box.Close();
            }, f => f.GetType().Assembly == typeof(Form).Assembly);
            return () => text;
        }

        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        public static object Static(Type type, string property)
        {
            return type.GetProperty(property, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }

        public static void Click(Control page, string button)
        {
            ((Button)page.Controls[button]).PerformClick();
        }
    }
}
