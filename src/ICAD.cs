/*
 * Runs a web page through a step-by-step script inside an embedded Chromium window. The user first
 * confirms credentials in a dialog. A worker thread then fills a JavaScript template with the
 * saved number, password and optional extra fields. It calls a named page function in a loop,
 * feeding each returned value into the next call. The loop stops when the script returns "1000" or
 * when the value stops changing; the outcome is then shown on the main form and the page is handed
 * back to the user.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using CefSharp.WinForms;
using CefSharp;
using ICSharpCode.SharpZipLib.Core;

namespace ZalnoRen
{
    public class ICAD
    {
        /// <summary>
        /// Download handler for the browser: files the page downloads go through a save dialog that
        /// starts from the server's suggested name.
        /// </summary>
        private class DownloadHandler : IDownloadHandler
        {
            string sessionCookie;
            string suggestedFilename;

            public void setSessionCookie(string sessionCookie)
            {
                this.sessionCookie = sessionCookie;
            }

            public void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
            {
                // A callback that is already disposed can no longer be continued, so the download
                // is left alone.
                if (callback.IsDisposed) return;

                using (callback)   // dispose after use
                {
                    callback.Continue(downloadItem.SuggestedFileName, showDialog: true);
                }
            }

            public void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
            {
                return;
            }
        }

        private static String escapeJs(String value)
        {
            if (value == null) return null;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '`': sb.Append("\\`"); break;
                    case '$': sb.Append("\\$"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '<': sb.Append("\\u003C"); break;
                    case '>': sb.Append("\\u003E"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Fills the template stored in application settings by replacing each %%__NAME__%%
        /// placeholder with the escaped value. Each item in auto supplies a placeholder through
        /// Name and the text through Value, so an item X with value abc turns %%__X__%% into abc.
        /// Placeholders with no matching value stay as they are.
        /// </summary>
        public static String get_filled_template(String iso, String number, String password, dynamic auto)
        {
            String template = ZalnoRen.Properties.Settings.Default.IcadSearchJS;
            template = template.Replace("%%__NUMBER__%%", escapeJs(number));
            template = template.Replace("%%__PASSWORD__%%", escapeJs(password));
            template = template.Replace("%%__ISO__%%", escapeJs(iso));
            if (auto != null)
            {
                foreach (var field in auto)
                {
                    template = template.Replace("%%__" + (String)field.Name + "__%%", escapeJs((String)field.Value));
                }
            }
            return template;
        }

        /// <summary>
        /// The calling thread stays blocked in f.ShowDialog until the user closes the browser
        /// window, while the worker polls the page in the background.
        /// </summary>
        public static void icad_do(String fcn, String iso, dynamic auto)
        {
            IcadCredentials credentials = new IcadCredentials();
            credentials.TopMost = true;
            credentials.Focus();
            credentials.BringToFront();
            credentials.Activate();
            // Only OK continues, and the settings are saved here before the worker reads Number
            // and Random from them. Cancel returns before any browser window exists.
            if(credentials.ShowDialog() == DialogResult.OK) {
                credentials.Dispose();
                ZalnoRen.Properties.Settings.Default.Save();
            } else {
                credentials.Dispose();
                MessageBox.Show("La recherche a été annulée.", "Erreur");
                return;
            }
            
            Form f = new Form();
            f.Text = "Connector Browser";
            f.Icon = ZalnoRen.Properties.Resources.browser;
            f.WindowState = FormWindowState.Maximized;
            f.Size = new System.Drawing.Size(800, 600);

            // Create a browser component
            ChromiumWebBrowser browser = new ChromiumWebBrowser("_blank");
            browser.Dock = DockStyle.Fill;

            f.Controls.Add(browser);

            browser.DownloadHandler = new DownloadHandler();

            // User input to the page stays disabled while the script drives it. Input is turned
            // back on only at the end, from the UI thread.
            browser.Enabled = false;
            Thread worker = new Thread(() =>
            {
                // The pause gives the browser time to start. A pass that finds it uninitialized
                // leaves result as it was, and that pass counts toward the repeat limit.
                Thread.Sleep(2500);
                String template = ICAD.get_filled_template(iso, ZalnoRen.Properties.Settings.Default.Number.ToString(), ZalnoRen.Properties.Settings.Default.Random, auto);
                String result = "0";
                int unchangedPasses = 0;
                // The page function receives the last returned value as its argument, starting
                // with 0, and returns the next step; "1000" means finished.
                while (result != "1000")
                {
                    MainForm.LogMessage("state: " + result);
                    String prevResult = result;
                    Console.WriteLine("IsBrowserInitialized: " + browser.IsBrowserInitialized.ToString());
                    if (browser.IsBrowserInitialized)
                    {
                        try
                        {
                            // Evaluates the whole template followed by a call such as search(0);,
                            // with a 2-second limit.
                            var task = browser.GetBrowser().MainFrame.EvaluateScriptAsync(template + fcn + "(" + result + ");", TimeSpan.FromSeconds(2));
                            try
                            {
                                // If Wait throws, the error is only logged here. Reading
                                // task.Result below then throws again into the outer handler, so
                                // result keeps its previous value.
                                task.Wait();
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("wait error: " + ex.Message);
                            }
                            result = task.Result.Result.ToString();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("error: " + ex.Message);
                            MainForm.LogMessage("error: " + ex.Message);
                        }
                    }

                    // Say the script returns 2 and then 2 four more times: the fourth repeat
                    // raises the counter to 4, the loop breaks, and 2 is reported as an error.
                    if (result == prevResult)
                    {
                        if (++unchangedPasses == 4)
                        {
                            break;
                        }
                    }
                    else
                    {
                        unchangedPasses = 0;
                    }

                    Thread.Sleep(2000);
                }
                
                // Any exit other than "1000", such as hitting the repeat limit, is reported as an
                // error; the main status then goes back to ready in both cases.
                if (result == "1000")
                {
                    MainForm.LogMessage("icad: success");
                    Program.sMainForm.showFinal(MainForm.i18n(Lang.SUCCESS), System.Drawing.Color.DarkGreen);
                } else {
                    MainForm.LogMessage("icad: error");
                    Program.sMainForm.showFinal(MainForm.i18n(Lang.ERR_OCCURED), System.Drawing.Color.DarkRed);
                }
                Program.sMainForm.showMain(MainForm.i18n(Lang.READY), System.Drawing.Color.DarkGreen);
                
                // Controls must be changed on the UI thread, so this goes through Invoke on the main
                // window; a browser window that the user already closed has lost its handle and is
                // disposed, so nothing is handed over.
                Program.sMainForm.Invoke((MethodInvoker)delegate ()
                {
                    if (f.IsDisposed) return;
                    browser.Enabled = true;
                    browser.GetBrowser().MainFrame.EvaluateScriptAsync("alert('Vous avez maintenant la main pour continuer');", TimeSpan.FromSeconds(1.5));
                });
            });
            worker.Start();
            f.ShowDialog();
            f.Dispose();
        }

        /// <summary>
        /// Passes no extra fields, so only the number, password and country-code placeholders are
        /// filled.
        /// </summary>
        public static void icad_search(String iso)
        {
            ICAD.icad_do("search", iso, null);
        }

        public static void icad_fill(String iso, dynamic auto)
        {
            ICAD.icad_do("fill", iso, auto);
        }
    }
}
