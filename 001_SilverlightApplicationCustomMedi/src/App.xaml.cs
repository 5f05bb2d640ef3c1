using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace SilverlightApplicationCustomMediaPlayer
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new Page();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached the exception is left unhandled so the debugger breaks on
            // it.
            if (!Debugger.IsAttached)
            {
                // This prevents the Silverlight application from raising a runtime
                // error dialog that notifies a user about an unhandled exception.
                e.Handled = true;

                // Report the exception details to the browser inside a Dispatcher.BeginInvoke call
                // so as to prevent a page reload because of an exception raised inside of a 
                // JavaScript function call.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Failures while reporting are swallowed, because an exception thrown here would reach
            // the unhandled exception handler again.
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first so that the escapes added after them are not
                // doubled again; double quotes become single quotes and every line break form
                // becomes \n, so the message fits inside the double-quoted JavaScript literal
                // below.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
