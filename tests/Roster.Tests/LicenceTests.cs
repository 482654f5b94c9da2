using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SOLMERENRoster.Properties;
using Xunit;

// Settings.Default and the AppConfig licence state are shared, and SettingsTests resets the
// settings: these tests run on their own.
[CollectionDefinition("Licence", DisableParallelization = true)]
public class LicenceCollection
{
}

/// <summary>
/// The licence checks against stubs/MakerServer, the stand-in for the maker's server,
/// which refuses every request. Each test starts it on a free port of 127.0.0.1 and points the
/// ServerAddress setting at it.
/// </summary>
[Collection("Licence")]
public class LicenceTests
{
    [Fact]
    public void UnregisteredStartShowsTheProgramAsUnregistered()
    {
        AppConfig.SetDebugMode(true);
        try
        {
            // The splash runs the credential file check; this build has no valid file and no key.
            using (SplashForm splash = new SplashForm())
            {
                splash.Show();
                Assert.False(AppConfig.GetDebugMode());
                Assert.False(splash.Controls["lblTrialDays"].Visible);
                Assert.False(splash.Controls["lblTrial"].Visible);
            }
        }
        finally
        {
            AppConfig.SetDebugMode(false);
        }
    }

    [Fact]
    public void ActivationIsRefusedByTheServerAndTheProgramWarnsOfIt()
    {
        string address = Settings.Default.ServerAddress;
        using (MakerServer server = StartServer())
        {
            try
            {
                bool saved = true;
                string[] dialogs = CloseDialogsDuring(() => saved = CredentialStore.SaveCredentials("Ann", "KEY-1"));

                Assert.False(saved);
                Assert.False(AppConfig.GetDebugMode());
                // A refusal (403) is the Rejected answer, told with a warning; a misread answer
                // would give the error dialog instead.
                Assert.Equal(new[] { "Warning" }, dialogs);
                string request = Assert.Single(server.GetRequests());
                Assert.StartsWith("POST /register ", request);
                Assert.Contains("UserName=Ann&Key=KEY-1", request);
            }
            finally
            {
                Settings.Default.ServerAddress = address;
            }
        }
    }

    [Fact]
    public void NagComesEveryTenthTimeAsAStartSetsItAndNotAtLevelZero()
    {
        string spp = Settings.Default.SPP;
        try
        {
            // A start loads the nag level from the SPP setting; it can't be decrypted here, so the
            // code's fallback level (10) holds.
            AppConfig.LoadSppSetting();
            AppConfig.SetSppRate(0);
            List<int> nagged = new List<int>();
            for (int call = 1; call <= 20; call++)
            {
                if (CloseDialogsDuring(WorkflowActions.CheckUsageLimit).Length > 0)
                {
                    nagged.Add(call);
                }
            }
            Assert.Equal(new[] { 10, 20 }, nagged);

            AppConfig.SetSppLevel(0);
            Assert.Empty(CloseDialogsDuring(WorkflowActions.CheckUsageLimit));
            Assert.Equal(20, AppConfig.GetSppRate());
        }
        finally
        {
            AppConfig.SetSppLevel(0);
            AppConfig.SetSppRate(0);
            Settings.Default.SPP = spp;
        }
    }

    [Fact]
    public void UpdateCheckAsksTheServerOnlyWhenOnAndItsRefusalLetsTheStartGoOn()
    {
        string address = Settings.Default.ServerAddress;
        bool checkForUpdates = Settings.Default.CheckForLatestVersion;
        using (MakerServer server = StartServer())
        {
            try
            {
                bool noticeShown = false;
                BackgroundJob job = options => noticeShown = true;
                Settings.Default.CheckForLatestVersion = false;
                UpdateClient.CheckForUpdates(job);
                Settings.Default.CheckForLatestVersion = true;
                UpdateClient.CheckForUpdates(job);

                // The refusal comes back to this (window) thread, as at the start.
                DateTime end = DateTime.Now.AddSeconds(10);
                while (server.GetRequests().Length == 0 && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                for (int i = 0; i < 25; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }

                string request = Assert.Single(server.GetRequests());
                Assert.StartsWith("GET /update?Version=", request);
                Assert.False(noticeShown);
            }
            finally
            {
                Settings.Default.CheckForLatestVersion = checkForUpdates;
                Settings.Default.ServerAddress = address;
            }
        }
    }

    private static MakerServer StartServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string address = "http://127.0.0.1:" + port + "/";
        MakerServer server = new MakerServer(address);
        Settings.Default.ServerAddress = address;
        return server;
    }

    /// <summary>
    /// Runs the action and closes each message box it shows, from a timer that ticks in the
    /// box's own modal loop. Returns the kind of each box (Mono keeps it in alert_type).
    /// </summary>
    private static string[] CloseDialogsDuring(Action action)
    {
        List<string> kinds = new List<string>();
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
        {
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        FieldInfo kind = form.GetType().GetField("alert_type", BindingFlags.Instance | BindingFlags.NonPublic);
                        kinds.Add(kind.GetValue(form).ToString());
                        form.Close();
                    }
                }
            };
            timer.Start();
            action();
        }
        return kinds.ToArray();
    }
}
