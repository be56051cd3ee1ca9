using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;

namespace ZalnoRen
{
    static class Program
    {
        public static MainForm sMainForm;

        [STAThread]
        static void Main(string[] args)
        {
            Lang.init(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? 1 : 0);
            Application.EnableVisualStyles();
            sMainForm = new MainForm();
            // ICAD opens modal dialogs, so the command runs on the UI thread once the window shows.
            sMainForm.Shown += (sender, e) => run(args);
            Application.Run(sMainForm);
        }

        /// <summary>
        /// "search ISO" or "fill ISO FILE", FILE being a JSON object of the form's fields; with no
        /// command the window waits.
        /// </summary>
        public static void run(string[] args)
        {
            if (args.Length == 2 && args[0] == "search")
            {
                ICAD.icad_search(args[1]);
            }
            else if (args.Length == 3 && args[0] == "fill")
            {
                ICAD.icad_fill(args[1], JObject.Parse(File.ReadAllText(args[2])));
            }
        }
    }
}
