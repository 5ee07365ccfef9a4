/*
 * Builds a fixed-size dialog in code. A centered label shows the assembly's product name and
 * version, and an ok button closes the dialog through its DialogResult when the dialog is shown
 * with ShowDialog; as AcceptButton, the button is also pressed by Enter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorldGate
{
    // the "about worldgate" dialog: the program's name and version
    public class about : Form
    {
        public about()
        {
            Text = "about worldgate";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 90);

            Label lbl = new Label();
            lbl.Text = Application.ProductName + "\r\nversion " + Application.ProductVersion;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            lbl.SetBounds(10, 10, 240, 40);

            Button ok = new Button();
            ok.Text = "ok";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(95, 56, 70, 24);

            Controls.Add(lbl);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
