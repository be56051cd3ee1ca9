/*
 * Tests the main window's start-up texts, language switching and details toggle, and Lang's
 * fall-back for an out-of-range index. App opens a fresh window for each test in a chosen language
 * and stores it in Program.sMainForm, so static logging reaches that window. Parallel runs are
 * switched off for the whole assembly because the language, Program.sMainForm, Console.Out and the
 * settings are shared across all tests.
 */
using System.Linq;

using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalnoRen.Tests
{
    static class App
    {
        static App()
        {
            // The static constructor runs once, before the first use of App, so Lang is set up
            // before any window opens.
            Lang.init(0);
        }

        /// <summary>Opens a main window in the given language and makes it the program's own, as Program does.</summary>
        public static MainForm Open(int language)
        {
            // Set before the window is built, because its constructor reads the current language
            // for its list selection and texts.
            Lang.setLanguage(language);
            Program.sMainForm = new MainForm();
            Program.sMainForm.Show();
            return Program.sMainForm;
        }
    }

    public class MainFormTests
    {
        [Fact]
        public void Start_shows_ready_in_the_chosen_language()
        {
            Assert.Equal("Ready", App.Open(0).status.Text);
            MainForm form = App.Open(1);
            Assert.Equal("Prêt", form.status.Text);
            Assert.Equal("Français", form.language.Text);
        }

        [Fact]
        public void Picking_a_language_turns_the_window_texts()
        {
            MainForm form = App.Open(0);
            Assert.Equal(Lang.getNames(), form.language.Items.Cast<string>());
            // Setting the index raises SelectedIndexChanged at once, so the language and texts
            // have changed before the next line.
            form.language.SelectedIndex = 1;
            Assert.Equal(1, Lang.getLanguage());
            Assert.Equal("Prêt", form.status.Text);
            Assert.Equal("Afficher détails", form.details.Text);
        }

        [Fact]
        public void Details_button_shows_and_hides_the_log()
        {
            MainForm form = App.Open(0);
            // On the UI thread, onUi runs the append directly, so the text is in the hidden log
            // before the toggle.
            MainForm.LogMessage("state: 3");
            form.details.PerformClick();
            Assert.True(form.log.Visible);
            Assert.Contains("state: 3", form.log.Text);
            Assert.Equal("Hide details", form.details.Text);
            form.details.PerformClick();
            Assert.False(form.log.Visible);
            Assert.Equal("Show details", form.details.Text);
        }

        [Fact]
        public void Lang_falls_back_to_english_and_has_no_text_for_an_unused_key()
        {
            // Starting from language 1 shows that -1 resets the choice to 0 rather than leaving it
            // unchanged.
            App.Open(1);
            Lang.setLanguage(-1);
            Assert.Equal(0, Lang.getLanguage());
            Lang.setLanguage(1);
            // One past the last index also falls back to 0.
            Lang.setLanguage(Lang.getNames().Length);
            Assert.Equal(0, Lang.getLanguage());
            Assert.Null(Lang.get(999));
        }
    }
}
