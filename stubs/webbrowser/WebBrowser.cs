// Stand-in for the page engine of Mono's WebBrowser control, not part of the product: Mono's own engine needs
// libgluezilla, which no registry serves, so the control drops every address. With MONO_BROWSER_ENGINE=webkit
// (start.sh, tests/run.sh) Mono.WebBrowser.Manager loads mono-webkit.dll beside the program (build.sh builds it)
// and uses this class. It renders nothing and has no document: each address that it is asked to load goes to the
// desktop browser (xdg-open, stubs/bin/xdg-open). Mono's control gives no form data of a POST to its engine, so only
// the address goes. LoadCommited tells the control the address (WebBrowser.Url), as an engine does when it begins
// a page; no other page event is raised.
using System;
using System.Diagnostics;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        public bool Load(IntPtr handle, int width, int height) { return true; }
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }
        public bool Initialized { get { return true; } }
        public IWindow Window { get { return null; } }
        public IDocument Document { get { return null; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public int HistoryCount { get { return 0; } }

        public void Go(string url)
        {
            Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
            if (this.LoadCommited != null)
            {
                this.LoadCommited(this, new LoadCommitedEventArgs(url));
            }
        }

        public void Go(string url, LoadFlags flags)
        {
            this.Go(url);
        }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
    }
}
