// Stand-in for CefSharp.WinForms.ChromiumWebBrowser: no Chromium, a plain page in Jint instead.
// Each navigation, set, click and alert prints one line to standard output. An element exists once
// a script has set it, or when the JSON page file named by CEFSHARP_PAGE (selector to html) lists it.
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jint;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IBrowser, IFrame
    {
        const string Page = @"
var page = JSON.parse(pageFile), known = {};
function Element(sel) { this.sel = sel; this.length = known[sel] || page.hasOwnProperty(sel) ? 1 : 0; }
Element.prototype = {
  set value(v) { this.val(v); },
  val: function (v) { known[this.sel] = 1; print('set ' + this.sel + ' = ' + v); return this; },
  prop: function (name, v) {
    if (arguments.length < 2) return known[this.sel + '.' + name];
    known[this.sel + '.' + name] = v; print('set ' + this.sel + '.' + name + ' = ' + v); return this;
  },
  click: function () { print('click ' + this.sel); return this; },
  find: function (s) { return new Element(this.sel + ' ' + s); },
  html: function () { return page[this.sel] || ''; }
};
var document = { getElementById: function (id) { return new Element('#' + id); } };
var window = { location: { set href(url) { print('navigate ' + url); } } };
function alert(text) { print('alert ' + text); }
function $(sel) { return new Element(sel); }";

        readonly Engine engine = new Engine();

        public ChromiumWebBrowser(string address)
        {
            string file = Environment.GetEnvironmentVariable("CEFSHARP_PAGE");
            engine.SetValue("print", new Action<string>(Console.WriteLine));
            engine.SetValue("pageFile", String.IsNullOrEmpty(file) ? "{}" : File.ReadAllText(file));
            engine.Execute(Page);
            Console.WriteLine("navigate " + address);
        }

        /// <summary>
        /// True as soon as the control has a handle in this stub, whereas CefSharp reports it only
        /// after Chromium has created the browser.
        /// </summary>
        public bool IsBrowserInitialized => IsHandleCreated;

        public IDownloadHandler DownloadHandler { get; set; }

        public IBrowser GetBrowser() => this;

        public IFrame MainFrame => this;

        /// <summary>
        /// The timeout is ignored here; CefSharp fails the evaluation once it passes.
        /// </summary>
        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            return Task.Run(() =>
            {
                lock (engine)
                {
                    try
                    {
                        return new JavascriptResponse { Success = true, Result = engine.Evaluate(script).ToObject() };
                    }
                    catch (Exception ex)
                    {
                        return new JavascriptResponse { Message = ex.Message };
                    }
                }
            });
        }
    }
}
