/*
 * Builds the main window as stacked docked rows: status, result, a bar holding the language list
 * and the details toggle, and a log that fills the rest and starts hidden. Changing the language
 * stores the choice through Lang and re-reads every text, which also resets the status line.
 * Updates that may come from other threads go through onUi, which hands them to the UI thread with
 * a blocking Invoke. LogMessage is static and reaches the window through Program.sMainForm, so
 * that field must be set before anything logs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalnoRen
{
    /// <summary>
    /// The main window: the status, the last result, the language picker and the log behind the
    /// details button. showMain, showFinal and LogMessage may be called from any thread.
    /// </summary>
    public class MainForm : Form
    {
        internal Label status = new Label { Dock = DockStyle.Top, Height = 30 };
        internal Label result = new Label { Dock = DockStyle.Top, Height = 30 };
        internal ComboBox language = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal Button details = new Button { AutoSize = true };
        /// <summary>
        /// Messages are appended even while it is hidden, so showing it later reveals everything
        /// logged so far.
        /// </summary>
        internal TextBox log = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Visible = false };

        public MainForm()
        {
            Text = "ZalnoRen";
            Size = new Size(500, 400);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.Add(language);
            bar.Controls.Add(details);
            // Docked controls are laid out from the last added, so the status comes first.
            Controls.Add(log);
            Controls.Add(bar);
            Controls.Add(result);
            Controls.Add(status);

            language.Items.AddRange(Lang.getNames());
            // Set before the handler below is attached, so this first selection does not call
            // setLanguage; setTexts at the end fills the texts instead.
            language.SelectedIndex = Lang.getLanguage();
            language.SelectedIndexChanged += (sender, e) =>
            {
                Lang.setLanguage(language.SelectedIndex);
                setTexts();
            };
            details.Click += (sender, e) =>
            {
                log.Visible = !log.Visible;
                setDetailsText();
            };
            setTexts();
        }

        private void setTexts()
        {
            // Every language change overwrites whatever status was showing with Ready in dark
            // green; the result label is left as it was.
            showMain(i18n(Lang.READY), Color.DarkGreen);
            setDetailsText();
        }

        private void setDetailsText()
        {
            // Reads the log's current visibility, so it must run after the toggle in the click
            // handler.
            details.Text = i18n(log.Visible ? Lang.HIDE_DETAILS : Lang.SHOW_DETAILS);
        }

        private void onUi(MethodInvoker action)
        {
            // Invoke waits until the UI thread has run the action, so a caller on another thread
            // continues only once the label has changed.
            if (InvokeRequired) Invoke(action);
            else action();
        }

        public void showMain(String text, Color color)
        {
            onUi(() => { status.Text = text; status.ForeColor = color; });
        }

        public void showFinal(String text, Color color)
        {
            onUi(() => { result.Text = text; result.ForeColor = color; });
        }

        /// <summary>
        /// Lang.get gives null for a key it has no text for (see MainFormTests), and that null goes
        /// straight into the label.
        /// </summary>
        public static String i18n(int key)
        {
            return Lang.get(key);
        }

        public static void LogMessage(String message)
        {
            // Uses whichever window was last stored in Program.sMainForm, not necessarily the one
            // on screen.
            MainForm form = Program.sMainForm;
            form.onUi(() => form.log.AppendText(message + Environment.NewLine));
        }
    }
}
