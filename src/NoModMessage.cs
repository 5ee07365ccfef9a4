/*
 * Builds a window around a read-only rich text box that fills its client area. Message loads RTF
 * into it and calls Show rather than ShowDialog, so the caller carries on while the text stays
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorldGate
{
    // shows the pw's message of the day without blocking the sync
    public class NoModMessage : Form
    {
        RichTextBox rtb_message = new RichTextBox();

        public NoModMessage()
        {
            Text = "message from your pw";
            ClientSize = new Size(480, 320);
            rtb_message.Dock = DockStyle.Fill;
            rtb_message.ReadOnly = true;
            Controls.Add(rtb_message);
        }

        public void Message(string rtf)
        {
            rtb_message.Rtf = rtf;
            Show();
        }
    }
}
