/*
 * Mediates between the main form and the services behind it: the card manager, the middleware
 * service, the card environment starter and a set of diagnostics data providers. Most public
 * methods move blocking work onto the thread pool with Task.Run and return a Task for the view to
 * await. Providers and their adapters are created fresh on each call and are not shared. Card
 * lookups read the card manager's service dictionary, so they see only the cards found by the
 * latest GetListOfCardReaders.
 */
using CardUtility.CrossCutter;
using CardUtility.Diagnostics;
using CardUtility.Diagnostics.Abstractions;
using CardUtility.Diagnostics.Providers;
using CardUtility.Model.Device;
using HSSmartCardAPI;
using HSUtils;
using HSWinSCard;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace CardUtility.Core
{
    public class MainFormPresenter : IMainFormPresenter, IPresenter
    {
        private readonly IMainForm _view;
        private readonly ICardManager _smartCardManager;
        private readonly IMiddlewareService _middlewareService;
        private readonly ICardEnvironmentStarter _cardEnvironmentStarter;

        /// <summary>
        /// Used to run view updates on the UI thread. RunOnUIThread does nothing when this is null,
        /// so middleware notifications reach the view only once it holds a dispatcher.
        /// </summary>
        private Dispatcher _uiThreadDispatcher;

        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public MainFormPresenter(IMainForm mainForm, ICardManager smartCardManager,
            IMiddlewareService middlewareService, ICardEnvironmentStarter cardEnvironmentStarter)
        {
            _view = mainForm;
            _smartCardManager = smartCardManager;
            _middlewareService = middlewareService;

            _cardEnvironmentStarter = cardEnvironmentStarter;
            // From here on, the middleware service's event holds a reference to this presenter.
            _middlewareService.MiddlewareInfoUpdated += UpdateMiddlewareInfo;
        }

        public void Start()
        {
            // The view's Presenter is assigned only here, not in the constructor.
            _view.Presenter = this;
        }

        public Task InitializeCardApi()
        {
            // Card environment start-up runs on a thread-pool thread; any exception it throws
            // surfaces when the returned Task is awaited.
            return Task.Run(() =>
            {
                _cardEnvironmentStarter.StartCardEnvironment();
            });
        }

        /// <summary>
        /// Wraps the reader scan, which also rebuilds the card services, in Task.Run. With
        /// CardManager the result is null when no reader is found, so callers must check it before
        /// iterating.
        /// </summary>
        public async Task<List<CardReader>> GetListOfCardReaders()
        {
            return await Task.Run(() =>
            {
                return _smartCardManager.GetCardReaders();
            });
        }

        /// <summary>
        /// Raised by the middleware service. The view refresh is wrapped in an action and passed to
        /// RunOnUIThread, which runs it on the dispatcher's thread, directly if the caller is
        /// already on that thread.
        /// </summary>
        private void UpdateMiddlewareInfo(object sender, EventArgs e)
        {
            Action action = () =>
            {
                _view.UpdateMiddlewareInfo();
            };

            this.RunOnUIThread(_uiThreadDispatcher, action);
        }

        /// <summary>
        /// The provider is built on the calling thread and only GetData runs on the pool. Any value
        /// GetData returns is not passed back; the Task only signals completion and carries any
        /// exception. The OS, browser, session, running-software and card-printer methods below
        /// follow the same shape.
        /// </summary>
        public Task GetMiddlewareInfo()
        {
            var middlewareInfoDataProvider = new MiddlewareDataProvider();
            return Task.Run(() =>
            {
                middlewareInfoDataProvider.GetData();
            });
        }

        public Task GetOSInfo()
        {
            IWindowsManagementAdapter windowsManagementAdapter = new WindowsManagementAdapter();
            var osDataProvider = new OSDataProvider(windowsManagementAdapter);
            return Task.Run(() =>
            {
                osDataProvider.GetData();
            });
        }

        public Task GetBrowserInfo()
        {
            IRegistryAdapter registryAdapter = new RegistryAdapter();
            var browserDataProvider = new BrowserDataProvider(registryAdapter);
            return Task.Run(() =>
            {
                browserDataProvider.GetData();
            });
        }

        public Task GetSessionInfo()
        {
            IWindowsManagementAdapter windowsManagementAdapter = new WindowsManagementAdapter();
            IUser32 user32Adapter = new User32Adapter();
            var sessionTypeDataProvider = new SessionTypeDataProvider(windowsManagementAdapter, user32Adapter);
            return Task.Run(() =>
            {
                sessionTypeDataProvider.GetData();
            });
        }

        /// <summary>
        /// Unlike the neighbouring methods, this does not use Task.Run: GetSoftwareDetails is
        /// awaited directly, so its code runs on the caller's thread up to its first incomplete
        /// await.
        /// </summary>
        public async Task GetInstalledSoftware()
        {
            var installedSoftwareDataProvider = new InstalledSoftwareDataProvider();
            await installedSoftwareDataProvider.GetSoftwareDetails();
        }

        public Task GetRunningSoftwareInfo()
        {
            var runningSoftwareDataProvider = new RunningSoftwareDataProvider();
            return Task.Run(() =>
            {
                runningSoftwareDataProvider.GetData();
            });
        }

        /// <summary>
        /// Each registry method builds its own RegistryDataProvider with new adapters and returns
        /// the provider's nested dictionary from a pool thread. Nothing is cached between calls, so
        /// every call queries the provider again.
        /// </summary>
        public async Task<Dictionary<string, Dictionary<string, string>>> GetNHSIARegistryInfo()
        {
            IRegistryAdapter registryAdapter = new RegistryAdapter();
            IWindowsManagementAdapter windowsManagementAdapter = new WindowsManagementAdapter();
            var registryDataProvider = new RegistryDataProvider(registryAdapter, windowsManagementAdapter);
            return await Task.Run(() =>
            {
                return registryDataProvider.GetNHSIAData();
            });
        }

        public async Task<Dictionary<string, Dictionary<string, string>>> GetSRARegistryInfo()
        {
            IRegistryAdapter registryAdapter = new RegistryAdapter();
            IWindowsManagementAdapter windowsManagementAdapter = new WindowsManagementAdapter();
            var registryDataProvider = new RegistryDataProvider(registryAdapter, windowsManagementAdapter);
            return await Task.Run(() =>
            {
                return registryDataProvider.GetSRAData();
            });
        }

        public async Task<Dictionary<string, Dictionary<string, string>>> GetCMRegistryInfo()
        {
            IRegistryAdapter registryAdapter = new RegistryAdapter();
            IWindowsManagementAdapter windowsManagementAdapter = new WindowsManagementAdapter();
            var registryDataProvider = new RegistryDataProvider(registryAdapter, windowsManagementAdapter);
            return await Task.Run(() =>
            {
                return registryDataProvider.GetCMData();
            });
        }

        public async Task<Dictionary<string, Dictionary<string, string>>> GetSCardCryptoApiInfo()
        {
            IRegistryAdapter registryAdapter = new RegistryAdapter();
            IWindowsManagementAdapter windowsManagementAdapter = new WindowsManagementAdapter();
            var registryDataProvider = new RegistryDataProvider(registryAdapter, windowsManagementAdapter);
            return await Task.Run(() =>
            {
                return registryDataProvider.GetSCardCryptoApiData();
            });
        }

        public async Task<Dictionary<string, Dictionary<string, string>>> GetOTCalaisRegistryInfo()
        {
            IRegistryAdapter registryAdapter = new RegistryAdapter();
            IWindowsManagementAdapter windowsManagementAdapter = new WindowsManagementAdapter();
            var registryDataProvider = new RegistryDataProvider(registryAdapter, windowsManagementAdapter);
            return await Task.Run(() =>
            {
                return registryDataProvider.GetOTCalaisRegistryData();
            });
        }

        public Task GetCardPrinterRegistryInfo()
        {
            IRegistryAdapter registryAdapter = new RegistryAdapter();
            IWindowsManagementAdapter windowsManagementAdapter = new WindowsManagementAdapter();
            var registryDataProvider = new RegistryDataProvider(registryAdapter, windowsManagementAdapter);
            return Task.Run(() =>
            {
                registryDataProvider.GetCardPrinterRegistryData();
            });
        }

        public async Task<List<Dictionary<string, string>>> GetDriverInfo()
        {
            var driverDataProvider = new DriverDataProvider();
            return await Task.Run(() =>
            {
                return driverDataProvider.GetData();
            });
        }

        /// <summary>
        /// The lambda returns the network data, but the awaited result is discarded, so the caller
        /// learns only that the work finished.
        /// </summary>
        public async Task GetNetworkInfo()
        {
            var networkDataProvider = new NetworkDataProvider();
            await Task.Run(() =>
            {
                return networkDataProvider.GetData();
            });
        }

        /// <summary>
        /// The key is the reader's device instance ID, and the answer is true only when that
        /// reader's card initialised in the last scan. A null ID makes a Dictionary's ContainsKey
        /// throw, and the catch turns that into false.
        /// </summary>
        public bool DoesReaderHaveCard(string readerDeviceId)
        {
            var hasCard = false;
            try
            {
                hasCard = _smartCardManager.CardServices.ContainsKey(readerDeviceId);
            }
            catch (Exception ex)
            {
                Logger.Error("Attempt to find out if reader has card failed.  Exception is " + ex.Message);
            }
            return hasCard;
        }

        /// <summary>
        /// With CardManager's dictionary, a missing ID makes the indexer throw
        /// KeyNotFoundException, which is caught and logged, so the method returns null. Callers
        /// should either test with DoesReaderHaveCard first or check for null.
        /// </summary>
        public ICardService GetCardService(string readerDeviceId)
        {
            ICardService result = null;
            try
            {
              result = _smartCardManager.CardServices[readerDeviceId];
            }
            catch (Exception ex)
            {
                Logger.Error("Attempt to get card service failed.  Exception is " + ex.Message);
            }
            return result;
        }

        public IMiddlewareService GetMiddlewareService()
        {
            return _middlewareService;
        }
    }
}
