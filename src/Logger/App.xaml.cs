/*
 * Routes unhandled exceptions to the console log: the constructor subscribes one handler for
 * exceptions on the WPF dispatcher thread, which are logged and then marked handled, and one for
 * exceptions reaching the application domain from any thread, which are only logged.
 */
using System;
using System.Windows;
using Norremex.Logger;
using System.Windows.Threading;

namespace Norremex.Logger
{
    /// <summary>
    /// App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {

        public App() : base()
        {
            this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }


        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject is typed as object, so a thrown value that is not an Exception
                // is skipped and nothing is logged for it.
                if(e.ExceptionObject is Exception)
                {
                    Log.ToConsole(LogMsgType.Error, "CurrentDomain_UnhandledException : " + (e.ExceptionObject as Exception));
                }
            }
            catch(Exception ex)
            {
                Log.ToConsole(LogMsgType.Error, "CurrentDomain_UnhandledException catch : " + ex);
            }
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                Log.ToConsole(LogMsgType.Error, "App_DispatcherUnhandledException : " + e.Exception);
                // Marking the exception handled keeps the dispatcher from ending the application.
                e.Handled = true;
            }
            catch(Exception ex)
            {
                Log.ToConsole(LogMsgType.Error, "App_DispatcherUnhandledException catch : " + ex);
            }
        }
    }
}
