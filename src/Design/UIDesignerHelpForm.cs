/*
 * A fixed-size dialog that tells how to start the designer at design time, with a checkbox to
 * suppress it next time. Only the OK button, which is also the Enter key's AcceptButton, stores
 * that choice before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace evrilix.ListLabel9.Design
{
    /// <summary>
    /// 	The info dialog of the Visual Studio designer: how to use the component at design time
    /// </summary>
    internal class UIDesignerHelpForm : Form
    {
        internal CheckBox dontShowAgain = new CheckBox();
        internal Button okButton = new Button();

        public UIDesignerHelpForm()
        {
            Label text = new Label();
            text.Text = "To design a report at design time, set the DataSource property to a DataSet "
                + "(and DataMember to one of its tables), then choose \"Start Designer\" from the "
                + "component's verbs. AutoProjectType and AutoProjectFile say which project is designed.";
            text.SetBounds(12, 12, 360, 80);
            dontShowAgain.Text = "Don't show this dialog again";
            dontShowAgain.SetBounds(12, 100, 240, 24);
            okButton.Text = "OK";
            okButton.SetBounds(292, 100, 80, 24);
            okButton.Click += new EventHandler(okButton_Click);
            Text = "ListLabel";
            ClientSize = new Size(384, 136);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AcceptButton = okButton;
            Controls.AddRange(new Control[] { text, dontShowAgain, okButton });
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The choice is written only when the box is checked and OK is pressed; closing the
            // dialog any other way leaves the registry as it was. The value goes under the current
            // user's key.
            if (dontShowAgain.Checked)
            {
                // Initialize of ListLabelDesigner reads this value before it shows the dialog.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\evrilix\List & Label\.NET Component");
                key.SetValue("ListLabelShowInfoDialog", 0);
                key.Close();
            }
            Close();
        }
    }
}
