using System.Collections.Generic;
using System.Threading.Tasks;
using CardUtility.Model.Device;

namespace CardUtility.CrossCutter
{
    /// <summary>
    /// The main window's presenter as the window and its panels see it: reader and card access,
    /// and one diagnostics query per report section, each filling the shared diagnostics data.
    /// </summary>
    public interface IMainFormPresenter
    {
        void Start();

        Task InitializeCardApi();

        Task<List<CardReader>> GetListOfCardReaders();

        Task GetMiddlewareInfo();

        Task GetOSInfo();

        Task GetBrowserInfo();

        Task GetSessionInfo();

        Task GetInstalledSoftware();

        Task GetRunningSoftwareInfo();

        Task<Dictionary<string, Dictionary<string, string>>> GetNHSIARegistryInfo();

        Task<Dictionary<string, Dictionary<string, string>>> GetSRARegistryInfo();

        Task<Dictionary<string, Dictionary<string, string>>> GetCMRegistryInfo();

        Task<Dictionary<string, Dictionary<string, string>>> GetSCardCryptoApiInfo();

        Task<Dictionary<string, Dictionary<string, string>>> GetOTCalaisRegistryInfo();

        Task GetCardPrinterRegistryInfo();

        Task<List<Dictionary<string, string>>> GetDriverInfo();

        Task GetNetworkInfo();

        bool DoesReaderHaveCard(string readerDeviceId);

        ICardService GetCardService(string readerDeviceId);
    }
}
