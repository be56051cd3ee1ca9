/*
 * Runs Program's search and fill commands end to end against the Jint-backed browser stub. The
 * commands open modal windows, and a WinForms timer ticking inside their message loops answers
 * them. Assertions read the lines the stub page prints to standard output, the main window's
 * labels, the recorded message boxes and Settings.Default. One search run is shared through a
 * Lazy, so the download test can reuse the handler it left on the browser. Because Console.Out,
 * the CEFSHARP_PAGE variable, Settings.Default and Program.sMainForm are process-wide, the tests
 * rely on the collection-wide serial run set in MainFormTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json.Linq;
using Xunit;

using ZalnoRen.Properties;

namespace ZalnoRen.Tests
{
    public class IcadTests
    {
        /// <summary>
        /// The fill test's page lists the same fifteen digits in groups of three as the result
        /// cell.
        /// </summary>
        const string Iso = "250268500000001";
        /// <summary>
        /// The line the stub's alert prints; Drive closes the browser window only once this appears
        /// in the output.
        /// </summary>
        const string Alert = "alert Vous avez maintenant la main pour continuer";
        /// <summary>
        /// A message box as Drive records it: caption, ": ", then text.
        /// </summary>
        const string Cancelled = "Erreur: La recherche a été annulée.";

        class Run
        {
            public MainForm Main;
            public string Output;
            public List<string> Messages = new List<string>();
            /// <summary>
            /// Stays true once any tick has seen the browser window open, even after it closes.
            /// </summary>
            public bool Browser;
            /// <summary>
            /// Taken from the browser control just before its window is closed, for the download
            /// test.
            /// </summary>
            public IDownloadHandler Downloads;
        }

        /// <summary>
        /// Runs Program's command on this thread while a timer answers what it opens: the credentials
        /// dialog with each number in turn (null: Cancel), a message box (its caption and text are
        /// kept), and the browser window once its closing alert is printed.
        /// </summary>
        static Run Drive(string page, string[] command, params string[] numbers)
        {
            // Language 0 gives the English labels the tests compare with, such as "Success." and
            // "Ready".
            Run run = new Run { Main = App.Open(0) };
            Queue<string> answers = new Queue<string>(numbers);
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Synchronized because the stub prints from a Task.Run thread while the timer reads
            // the buffer on the UI thread.
            Console.SetOut(TextWriter.Synchronized(output));
            // Null removes the variable, so the stub's page is "{}" and an element exists only
            // once a script has set it.
            Environment.SetEnvironmentVariable("CEFSHARP_PAGE", page);
            bool answering = false;
            // A System.Windows.Forms timer ticks on the UI thread, and the nested loop of each
            // modal window opened by Program.run keeps those ticks coming.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // A form that was answered keeps its place until its modal loop ends.
                List<Form> forms = Application.OpenForms.Cast<Form>().Where(f => f.DialogResult == DialogResult.None).ToList();
                Form browser = forms.FirstOrDefault(f => f.Text == "Connector Browser");
                IcadCredentials dialog = forms.OfType<IcadCredentials>().FirstOrDefault();
                // Any other open form that is not the main window is taken to be a message box.
                Form box = forms.FirstOrDefault(f => f != browser && f != dialog && !(f is MainForm));
                run.Browser |= browser != null;
                if (box != null)
                {
                    // Reads a private field by reflection; where no field has this name, GetField
                    // gives null and GetValue throws NullReferenceException.
                    object text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    run.Messages.Add(box.Text + ": " + text);
                    box.Close();
                }
                else if (dialog != null && !answering)
                {
                    // Blocks later ticks from answering the same dialog again before the queued
                    // click has run.
                    answering = true;
                    // Throws InvalidOperationException if the dialog opens more often than numbers
                    // were given. With "12a" then null, the first answer is refused and the second
                    // cancels.
                    string number = answers.Dequeue();
                    dialog.number.Text = number;
                    dialog.password.Text = "secret";
                    // Clicked from the message loop rather than from this tick, since Mono holds a
                    // timer back while its tick runs, and a refusal opens a message box.
                    dialog.BeginInvoke((MethodInvoker)delegate
                    {
                        (number == null ? dialog.cancel : dialog.ok).PerformClick();
                        // When OK opens the refusal box, PerformClick returns only after that box
                        // closes, so until then ticks handle the box and leave the dialog alone.
                        answering = false;
                    });
                }
                else if (browser != null && output.ToString().Contains(Alert))
                {
                    run.Downloads = ((ChromiumWebBrowser)browser.Controls[0]).DownloadHandler;
                    browser.Close();
                }
            };
            timer.Start();
            try
            {
                // Called on the test thread, whose modal windows run the nested loops in which the
                // timer answers them.
                Program.run(command);
            }
            finally
            {
                // Disposing stops the timer, so it cannot answer windows that later tests open.
                timer.Dispose();
                Console.SetOut(console);
            }
            run.Output = output.ToString();
            return run;
        }

        static string Write(string json)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, json);
            return file;
        }

        /// <summary>
        /// Shared by the search test and the download test, so the search and its browser run only
        /// once, whichever test comes first.
        /// </summary>
        static readonly Lazy<Run> search = new Lazy<Run>(() => Drive(null, new[] { "search", Iso }, "1234"));

        [Fact]
        public void Search_logs_in_and_searches_the_iso()
        {
            Run run = search.Value;
            Assert.Contains("set #loginNum = 1234", run.Output);
            Assert.Contains("set #password = secret", run.Output);
            Assert.Contains("set #search_animal_insert = " + Iso, run.Output);
            Assert.Equal("Success.", run.Main.result.Text);
            Assert.Equal("Ready", run.Main.status.Text);
            // Reload reads the stored settings again, so 1234 here shows the number was saved and
            // not only set in memory.
            Settings.Default.Reload();
            Assert.Equal(1234, Settings.Default.Number);
        }

        [Fact]
        public void Fill_sets_the_animal_and_owner_fields()
        {
            // Selector-to-html page: the row entry gives the row a length of 1, and the cell's
            // html holds the ISO with spaces.
            string page = Write(@"{""#result_gestion_identifications table tbody tr"": ""<td>1</td>"","
                + @" ""#result_gestion_identifications table tbody tr td:nth-child(2)"": ""250 268 500 000 001""}");
            // Single quotes are accepted by Json.NET's JObject.Parse. No first-name key is given,
            // which is why that field must stay absent from the output.
            string data = Write("{'noma': 'Rex', 'sterilisation': 'true', 'nom': 'Durand', 'email': 'p@d.fr'}");
            Run run = Drive(page, new[] { "fill", Iso, data }, "1234");
            Assert.Contains("set #identification_animal_nomUsage = Rex", run.Output);
            Assert.Contains("click #identification_animal_sterilise", run.Output);
            Assert.Contains("set #identification_detenteur_lastName = Durand", run.Output);
            Assert.Contains("set #identification_detenteur_coords_email = p@d.fr", run.Output);
            Assert.DoesNotContain("#identification_detenteur_firstName", run.Output);
            Assert.Equal("Success.", run.Main.result.Text);
        }

        [Fact]
        public void Fill_without_the_result_row_ends_in_an_error()
        {
            // Without a page file the result row has length 0, so the fill stops before reaching
            // #first-next and the result shows the error text.
            Run run = Drive(null, new[] { "fill", Iso, Write("{'noma': 'Rex'}") }, "1234");
            Assert.DoesNotContain("#first-next", run.Output);
            Assert.Equal("An error occured", run.Main.result.Text);
            Assert.Equal("Ready", run.Main.status.Text);
        }

        [Fact]
        public void Cancel_opens_no_browser()
        {
            Run run = Drive(null, new[] { "search", Iso }, new string[] { null });
            Assert.Equal(new[] { Cancelled }, run.Messages);
            Assert.False(run.Browser);
        }

        [Fact]
        public void A_number_that_is_not_whole_is_refused()
        {
            // Starts from 77 so the check below shows that the refused "12a" changed nothing; the
            // null answer then cancels.
            Settings.Default.Number = 77;
            Run run = Drive(null, new[] { "search", Iso }, "12a", null);
            Assert.Equal(new[] { "Erreur: Le numéro I-CAD doit être un nombre entier.", Cancelled }, run.Messages);
            Assert.Equal(77, Settings.Default.Number);
        }

        [Fact]
        public void Credentials_show_the_number_unless_zero_and_the_password_only_when_remembered()
        {
            // The dialog reads the settings only in its constructor, so a new one is built after
            // they change.
            Settings.Default.Number = 0;
            Settings.Default.Random = "secret";
            Settings.Default.SaveRandom = false;
            IcadCredentials dialog = new IcadCredentials();
            Assert.Equal("", dialog.number.Text);
            Assert.Equal("", dialog.password.Text);
            Settings.Default.Number = 77;
            Settings.Default.SaveRandom = true;
            dialog = new IcadCredentials();
            Assert.Equal("77", dialog.number.Text);
            Assert.Equal("secret", dialog.password.Text);
            Assert.True(dialog.remember.Checked);
        }

        [Fact]
        public void Template_values_reach_the_page_unchanged()
        {
            // Quotes, a backslash, CRLF, a backtick with ${...} and </script> would end or alter a
            // JavaScript string or template literal if inserted without escaping.
            string value = "a\"b'c\\d\r\ne`${x}</script>";
            ChromiumWebBrowser browser = new ChromiumWebBrowser("_blank");
            string template = ICAD.get_filled_template(value, "1", value, new JObject(new JProperty("nom", value)));
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            // Waited for here, as ICAD does: an await would resume through the browser control's
            // WinForms context, which no message loop runs in this test.
#pragma warning disable xUnit1031
            JavascriptResponse response = browser.GetBrowser().MainFrame.EvaluateScriptAsync(template + "search(1); search(3); fill(7);").Result;
#pragma warning restore xUnit1031
            Console.SetOut(console);
            Assert.True(response.Success, response.Message);
            // The trailing newline shows the printed value ended exactly where the whole value
            // ends.
            Assert.Contains("set #password = " + value + Environment.NewLine, output.ToString());
            Assert.Contains("set #search_animal_insert = " + value + Environment.NewLine, output.ToString());
            Assert.Contains("set #identification_detenteur_lastName = " + value + Environment.NewLine, output.ToString());
        }

        /// <summary>
        /// Records what the handler passes to Continue; IsDisposed is settable so a test can hand
        /// over a callback that is already disposed.
        /// </summary>
        class Callback : IBeforeDownloadCallback
        {
            public string Path;
            public bool Dialog;
            public bool IsDisposed { get; set; }
            public void Continue(string downloadPath, bool showDialog)
            {
                Path = downloadPath;
                Dialog = showDialog;
            }
            public void Dispose()
            {
                IsDisposed = true;
            }
        }

        [Fact]
        public void Download_in_the_browser_window_continues_under_the_suggested_name_with_the_dialog()
        {
            Callback callback = new Callback();
            Callback disposed = new Callback { IsDisposed = true };
            search.Value.Downloads.OnBeforeDownload(null, new DownloadItem { SuggestedFileName = "fiche.pdf" }, callback);
            search.Value.Downloads.OnBeforeDownload(null, new DownloadItem { SuggestedFileName = "fiche.pdf" }, disposed);
            Assert.Equal("fiche.pdf", callback.Path);
            Assert.True(callback.Dialog);
            Assert.True(callback.IsDisposed);
            // A callback that is already disposed receives no Continue call.
            Assert.Null(disposed.Path);
        }
    }
}
