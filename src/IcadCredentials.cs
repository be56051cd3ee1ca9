/*
 * Shows a modal dialog for an I-CAD number and password, filled from Settings.Default when it is
 * built. The two buttons close it differently. Cancel closes through its own DialogResult and
 * changes nothing. OK runs a handler that validates the number and copies all three fields into
 * the settings before it sets the form's DialogResult, which ends the modal loop. Later changes to
 * the settings are not reflected in an open dialog, because the fields are read only in the
 * constructor.
 */
using System;
using System.Windows.Forms;

using ZalnoRen.Properties;

namespace ZalnoRen
{
    /// <summary>
    /// Asks for the I-CAD number and password before a job. OK writes them into the settings, which
    /// ICAD then saves; a number that is not a whole number is refused and the dialog stays open.
    /// </summary>
    public class IcadCredentials : Form
    {
        internal TextBox number = new TextBox { Width = 150 };
        internal TextBox password = new TextBox { Width = 150, UseSystemPasswordChar = true };
        internal CheckBox remember = new CheckBox { Text = "Se souvenir du mot de passe", AutoSize = true };
        /// <summary>
        /// Has no DialogResult of its own, so clicking it or pressing Enter (AcceptButton) closes
        /// nothing unless the handler below reaches its last line.
        /// </summary>
        internal Button ok = new Button { Text = "OK" };
        /// <summary>
        /// Its DialogResult ends the modal loop with Cancel on a click or on Escape (CancelButton),
        /// without running any handler, so the settings stay as they were.
        /// </summary>
        internal Button cancel = new Button { Text = "Annuler", DialogResult = DialogResult.Cancel };

        public IcadCredentials()
        {
            Settings settings = Settings.Default;
            Text = "Identifiants I-CAD";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // With two columns, the controls fill row by row: label then box, label then box, the
            // checkbox, then OK beside Annuler.
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            table.Controls.Add(new Label { Text = "Numéro I-CAD", AutoSize = true });
            table.Controls.Add(number);
            table.Controls.Add(new Label { Text = "Mot de passe", AutoSize = true });
            table.Controls.Add(password);
            table.Controls.Add(remember);
            table.SetColumnSpan(remember, 2);
            table.Controls.Add(ok);
            table.Controls.Add(cancel);
            Controls.Add(table);
            AcceptButton = ok;
            CancelButton = cancel;

            // A stored 0 shows as an empty box; 77 shows as "77".
            number.Text = settings.Number == 0 ? "" : settings.Number.ToString();
            // Random may hold a password while SaveRandom is false; it is shown only when
            // SaveRandom is true.
            password.Text = settings.SaveRandom ? settings.Random : "";
            remember.Checked = settings.SaveRandom;
            ok.Click += (sender, e) =>
            {
                int value;
                // Integer parsing accepts a sign and surrounding spaces, so " -5 " is taken as -5.
                // "12a", an empty box and anything beyond int.MaxValue fail and keep the dialog
                // open.
                if (!int.TryParse(number.Text, out value))
                {
                    MessageBox.Show("Le numéro I-CAD doit être un nombre entier.", "Erreur");
                    return;
                }
                // Reached only after parsing succeeds, so a refused number leaves all three
                // settings untouched.
                settings.Number = value;
                settings.Random = password.Text;
                settings.SaveRandom = remember.Checked;
                DialogResult = DialogResult.OK;
            };
        }
    }
}
