// Stand-in for the outside input box that the profile dialog's "from URL" uses (not served by a registry).
using System.Drawing;
using System.Windows.Forms;

namespace DocuTrackProSE
{
    public class InputBoxDialog : Form
    {
        Label lbl_prompt = new Label();
        TextBox tb_response = new TextBox();
        string response = "";

        public InputBoxDialog()
        {
            ClientSize = new Size(360, 96);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            lbl_prompt.SetBounds(8, 8, 344, 30);
            tb_response.SetBounds(8, 40, 344, 20);

            Button ok = new Button();
            ok.Text = "OK";
            ok.SetBounds(196, 66, 75, 24);
            ok.Click += delegate { response = tb_response.Text; DialogResult = DialogResult.OK; };

            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.SetBounds(277, 66, 75, 24);
            cancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { lbl_prompt, tb_response, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string FormPrompt { get { return lbl_prompt.Text; } set { lbl_prompt.Text = value; } }
        public string FormCaption { get { return Text; } set { Text = value; } }
        public string DefaultValue { get { return tb_response.Text; } set { tb_response.Text = value; } }

        // the text on OK, "" on cancel
        public string InputResponse { get { return response; } }
    }
}
