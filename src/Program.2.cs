/*
 * Starts the Windows Forms application by routing unhandled exceptions from the UI thread and
 * other threads to ErrorHandler, setting the thread culture, checking arguments, registering
 * mappings, showing a splash form and running MainForm until it closes. A configuration error
 * thrown during startup or the message loop gets its own two texts; any other exception gets a
 * generic one.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        ConfigurationErrorsException configEx = null;
        Exception ex = null;

        Application.ThreadException += OnThreadException;
        // This must run before any control is created, so UI-thread exceptions go to
        // OnThreadException rather than ending the process.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

        try
        {
            // Both cultures are set before any form is built, so all forms format and load
            // resources with the configured culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = AppEnvironment.GetCulture();
            System.Threading.Thread.CurrentThread.CurrentUICulture = AppEnvironment.GetCulture();

            CheckArguments(args);
            MappingRegistrar.RegisterMappings();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SplashForm.ShowSplash();

            Application.Run(new MainForm(args));
        }
        catch (ConfigurationErrorsException cee)
        {
            configEx = cee;
            ErrorHandler.HandleException(configEx, Strings.atg(607433641), Strings.atg(607433712));
        }
        catch (Exception ex2)
        {
            ex = ex2;
            ErrorHandler.HandleException(ex, Strings.atg(607433238), string.Empty);
        }
    }

    static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {//Catch unhandled exceptions on the UI thread
        ErrorHandler.HandleException(e.Exception, Strings.atg(607433259), string.Empty);
    }

    static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {//Catch unhandled exceptions on any other thread
        ErrorHandler.HandleException((Exception)e.ExceptionObject, Strings.atg(607433252), string.Empty);
    }

    static void CheckArguments(string[] args)
    {
        // Extra arguments only raise an informational message; startup continues and every
        // argument still reaches MainForm.
        if (args.Length > 1)
            MessageDialogs.ShowFormattedInfo(Strings.atg(607513088), new string[0]);
    }
}
