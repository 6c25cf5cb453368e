/*
 * Starts the Windows Forms application. It logs the entry assembly's version, sets up visual
 * styles, and hooks handlers for unhandled exceptions and application exit. It then builds the
 * dependency injection container, resolves the main form and its presenter, starts the presenter,
 * and runs the message loop on that form. Anything thrown inside Start's try block ends in an
 * error message box.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CardUtility.Core;
using CardUtility.CrossCutter;
using Microsoft.Extensions.DependencyInjection;
using NLog;

namespace CardUtility.UI
{
    public class Bootstrapper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public void Start()
        {
            try
            {
                string version = Assembly.GetEntryAssembly().GetName().Version.ToString();
                Logger.Info("\n\n\n***********************************************");
                Logger.Info("SMARTCARD UTILITY STARTING UP.  VERSION: " + version);
                // Both rendering settings must be applied before any window is created;
                // SetCompatibleTextRenderingDefault throws InvalidOperationException once a window
                // exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // CatchException sends UI-thread exceptions to the ThreadException handler instead
                // of ending the process. It has to be set before controls are created.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += OnApplicationThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;            //App domain exceptions (eg: business layer)
                Application.ApplicationExit += Application_ApplicationExit;
                // Initialise dependency injection framework:

                IServiceCollection services = new ServiceCollection();
                ConfigureServices(services);

                using (var serviceProvider = services.BuildServiceProvider())
                {
                    // The "as" cast yields null if IMainForm resolves to anything other than
                    // MainForm; the registration in ConfigureServices maps it to MainForm.
                    var mainForm = serviceProvider.GetRequiredService<IMainForm>() as MainForm;
                    IMainFormPresenter mainFormPresenter = serviceProvider.GetRequiredService<IMainFormPresenter>();
                    // The presenter starts before the loop runs. Application.Run blocks until the
                    // main form closes, and the provider is then disposed.
                    mainFormPresenter.Start();
                    Application.Run(mainForm);
                }
            }
            catch (Exception mainProgramEx)
            {
                // Only the exception message is shown; this path writes nothing to the log.
                MessageBox.Show(mainProgramEx.Message, "NHS Smartcard Utility Terminated Unexpectedly", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void ConfigureServices(IServiceCollection services)
        {
            // Every type is registered as a singleton, so each resolves to one shared instance for
            // the provider's lifetime.
            services.AddSingleton<IPlatformDataCollector, PlatformDataCollector>();
            services.AddSingleton<IMiddlewareAdapter, MiddlewareAdapter>();
            services.AddSingleton<IMiddlewareService, MiddlewareService>();
            services.AddSingleton<IMainFormPresenter, MainFormPresenter>();
            services.AddSingleton<ICardEnvironmentStarter, CardEnvironmentStarter>();
            services.AddSingleton<ICardManager, CardManager>();
            services.AddSingleton<IMainForm, MainForm>();
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            Logger.Debug("Application_ApplicationExit()");
        }

        /// <summary>
        /// The process always exits with code 1 after logging, even if logging itself throws.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Logger.Error("AppDomain Exception occured when running.  Exception is: " + e.ExceptionObject.ToString());
            }
            catch (Exception)
            {
                //try not to break when logging an exception
            }
            // Exits with code 1, as the process is ending on an error.
            Environment.Exit(1);
        }

        /// <summary>
        /// The exception is only logged, and the application keeps running afterwards.
        /// </summary>
        private void OnApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            //This is general UI Thread Exceptions
            try
            {
                Logger.Fatal("Thread Exception occured when running.  Exception is: " + e.Exception.ToString());
            }
            catch (Exception)
            {
                //try not to break when logging an exception
            }
        }
    }
}
