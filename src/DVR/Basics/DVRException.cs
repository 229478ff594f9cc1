/*
 * An error to show to the user, with the message box buttons that offer the ways on.
 */
using System;
using System.Windows.Forms;

namespace DVR.Basics
{
    public class DVRException : Exception
    {
        public DVRException(string message, MessageBoxButtons buttons = MessageBoxButtons.AbortRetryIgnore)
            : base(message)
        {
            Buttons = buttons;
        }

        public MessageBoxButtons Buttons { get; }

        /// <summary>The message with those of the inner exceptions, one a line.</summary>
        public static string GetMessage(Exception e)
        {
            string message = e.Message;
            for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                message += Environment.NewLine + inner.Message;
            return message;
        }

        public static string GetCaption(ErrorTypes type) => type.ToString();
    }
}
