using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

/// <summary>
/// The class that contains the mudane 'Main' method.
/// </summary>
internal static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    internal static void Main(string[] args)
    {
        // Mono's X input method is not safe from two threads, and the splash runs its own loop
        // while the main window is shown; this must be set before the first window is made.
        Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
        // handle application exceptions
        Application.ThreadException += OnThreadException;
        // This must run before any window is created, or it throws. CatchException sends UI-thread
        // exceptions to OnThreadException so the app keeps running.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        // This covers exceptions on other threads. The process still ends after the handler
        // returns.
        AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

        try
        {
            // set culture of application
            System.Globalization.CultureInfo culture;
            // A missing Language setting falls back to en-AU. An unknown culture name is not
            // caught here; the outer catch reports it and the app does not start.
            try
            {
                string language = SOLMERENRoster.Properties.Settings.Default.Language;
                culture = System.Globalization.CultureInfo.CreateSpecificCulture(language);
            }
            catch (SettingsPropertyNotFoundException)
            {
                culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-AU");
            }
            // The culture is stored in AppConfig and applied to this UI thread only.
            AppConfig.SetCurrentCulture(culture);
            AppConfig.SetUiCulture(culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = AppConfig.GetCurrentCulture();
            System.Threading.Thread.CurrentThread.CurrentUICulture = AppConfig.GetUiCulture();

            // check if just trying to see information
            CheckInformationRequest(args);

            // continue loading the application
            MappingConfig.RegisterMappings();
            // Both calls must come before the splash or any other control is created.
            // SetCompatibleTextRenderingDefault throws once a window exists.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // Mono keeps one Windows Forms context per process, made by the thread of the first
            // control; make it on this thread, or workers' and async calls' reports go to the
            // splash's thread, which has ended.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SplashForm.ShowSplash();
            System.Windows.Forms.Application.Run(new MainForm(args));
        }
        catch (ConfigurationErrorsException ex)
        {
            // Configuration errors get their own handler instead of the generic crash dialog.
            ErrorReporter.HandleConfigurationError(ex);
        }
        catch (Exception ex)
        {
            ErrorReporter.ShowErrorDialog(ex, ResourceStrings.GetString(2000417886), string.Empty);
        }
    }

    /// <summary>
    /// Handles unhandled exceptions in the main application thread.
    /// </summary>
    private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
    {
        ErrorReporter.ShowErrorDialog(e.Exception, Resources.AppCrashSaveWork, string.Empty);
    }


    /// <summary>
    /// Handles unhandled exceptions in application threads.
    /// </summary>
    private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        ErrorReporter.ShowErrorDialog((Exception)e.ExceptionObject, Resources.AppCrashSaveWork, string.Empty);
    }


    /// <summary>
    /// Displays information when more than one argument is given.
    /// </summary>
    private static void CheckInformationRequest(string[] args)
    {
        // Zero or one argument shows nothing; two or more show the information message.
        if (args.Length > 1)
        {
            // just display information
            MessageDialogs.ShowInformationFormatted(Strings.GetCrumbInformation, new string[0]);
        }
    }
}
