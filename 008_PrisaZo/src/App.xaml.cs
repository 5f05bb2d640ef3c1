/*
 * Builds the player page from the host page's startup parameters and falls back to the
 * parameterless Page if any lookup or conversion throws. When no debugger is attached, unhandled
 * exceptions are marked handled and passed to the browser as a JavaScript error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace PrisaZo
{
    /// <summary>
    /// Main.
    /// </summary>
    public partial class App : Application
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                string filePath = "";
                string fileTitle = "EDUCATION.IXVAZO.COM";
                string fileType = "Video";
                string imageFile = "";
                bool isEffect = false;
                int effectType = 0;
                // Once any parameter is given, every key read below must be present and IsEffect
                // and EffectType must convert; otherwise the exception lands in the catch and the
                // default Page is shown.
                if (e.InitParams.Count > 0)
                {
                    filePath = e.InitParams["FileName"];
                    fileTitle = e.InitParams["FileTitle"];
                    fileType = e.InitParams["FileType"];
                    imageFile = e.InitParams["ImageFile"];
                    imageFile = "silverlight/";
                    fileTitle = "GARSABEX Informatics Solutions";
                    isEffect = Convert.ToBoolean(e.InitParams["IsEffect"]);
                    effectType = Convert.ToInt32(e.InitParams["EffectType"]);
                }

                this.RootVisual = new Page(filePath, fileTitle, fileType, imageFile, isEffect, effectType);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: Paremeters are wrong.\r" + ex.Message);
                this.RootVisual = new Page();
            }

        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        /// <remarks>
        /// If the application is in debug mode, the error is thrown.
        /// If not, the error is reported in the page.
        /// </remarks>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                e.Handled = true;
                // Reporting is queued on the dispatcher, so it runs after this handler returns.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { this.ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Makes the text fit inside a double-quoted script string. Backslashes are doubled
                // first so the \n escapes added later stay single. CRLF is replaced before lone LF
                // or CR, so "a\r\nb" becomes a\nb with one escape, not two.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");
                // Throwing from the evaluated script raises the error in the browser.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");

            }
            catch (Exception)
            {
            }
        }
    }
}
