/*
 * Runs the card jobs end to end against simulated readers. Each test rewrites the simulated
 * readers file through SimulatedReaders.Use or seeds registry values through RegistrySeed, then
 * builds fresh CardManager, CardService, MiddlewareService, PlatformDataCollector or
 * CardEnvironmentStarter objects. It asserts on what they return and on what they leave in the
 * static CentralData and WinSCardConfig. xUnit makes a new instance of the class for each test, so
 * the constructor and Dispose bracket every test. They reset the static platform data, diagnostics
 * data and denied reader list that the classes under test share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CardUtility.Core;
using CardUtility.Model.Platform;
using CardUtility.Model.Diagnostics;
using CardUtility.Model.Types;
using HSWinSCard;
using Newtonsoft.Json.Linq;
using SmartCardAccessProviders;
using Xunit;

namespace CardUtility.Tests
{
    /// <summary>
    /// The card jobs through the program's own classes, joined as the program joins them, against
    /// simulated readers and a seeded registry.
    /// </summary>
    public class CardJobsTests : IDisposable
    {
        /// <summary>
        /// Registry values a test needs are written through this seed before the service that reads
        /// them is created or called, and the seed is disposed after the test.
        /// </summary>
        private readonly RegistrySeed _registry = new RegistrySeed();

        /// <summary>
        /// Runs before each test, so every test starts with new PlatformData and DiagnosticsData
        /// objects and no denied readers, whatever an earlier test left in these static fields.
        /// </summary>
        public CardJobsTests()
        {
            CentralData.CentralData.PlatformData = new PlatformData();
            CentralData.CentralData.DiagnosticsData = new DiagnosticsData { Middleware = new Middleware() };
            WinSCardConfig.DeniedReaderList = null;
        }

        /// <summary>
        /// Clears the denied list again because tests and StartCardEnvironment set it, and it would
        /// otherwise filter readers in the next test.
        /// </summary>
        public void Dispose()
        {
            _registry.Dispose();
            WinSCardConfig.DeniedReaderList = null;
        }

        /// <summary>
        /// Each call makes a new CardManager, so the service comes from a fresh reading of the
        /// simulated readers file. CardServices is read only after GetCardReaders has run, the same
        /// order every test here keeps.
        /// </summary>
        private static CardService ServiceOfReader(int index)
        {
            var manager = new CardManager();
            var reader = manager.GetCardReaders()[index];
            return manager.CardServices[reader.Attributes.StrDevInstID];
        }

        /// <summary>
        /// Built on a new MiddlewareAdapter; the tests that seed the registry expect this service
        /// to see those values.
        /// </summary>
        private static MiddlewareService NewMiddlewareService() => new MiddlewareService(new MiddlewareAdapter());

        [Fact]
        public void CardManager_ListsReadersWithCardsFirst_WithAServiceForEachCard()
        {
            // The empty reader comes first in the file.
            SimulatedReaders.Use(readers =>
            {
                // list[2] is the reader without a card; removing it and inserting it at index 0
                // makes the file order 2, 0, 1.
                var list = (JArray)readers["readers"];
                var empty = list[2];
                empty.Remove();
                list.Insert(0, empty);
            });
            var manager = new CardManager();

            var readers = manager.GetCardReaders();

            // Despite that file order the manager answers Reader 0, 1, 2: the two readers holding
            // cards first, then the empty one.
            Assert.Equal(new[] { "Simulated Reader 0", "Simulated Reader 1", "Simulated Reader 2" }, readers.Select(r => r.Name));
            Assert.Equal(new[] { SCardReaderType.Contact, SCardReaderType.DualInterface, SCardReaderType.Contactless }, readers.Select(r => r.CardReaderType).ToArray());
            // Only the two readers holding cards get a service; the keys are sorted so that the
            // dictionary's own order plays no part in the check.
            Assert.Equal(new[] { @"USB\VID_076B&PID_3031\SIM0", @"USB\VID_076B&PID_5320\SIM1" }, manager.CardServices.Keys.OrderBy(k => k));
        }

        [Fact]
        public void CardManager_LeavesOutDeniedReaders_AndAnswersNullWhenNoReaderIsLeft()
        {
            SimulatedReaders.Use();
            var manager = new CardManager();

            // The empty string matches no reader and is expected to change nothing, so only Reader
            // 0 drops out.
            WinSCardConfig.DeniedReaderList = new List<string> { "Simulated Reader 0", "" };
            Assert.Equal(new[] { "Simulated Reader 1", "Simulated Reader 2" }, manager.GetCardReaders().Select(r => r.Name));

            // With every reader denied the list comes back null rather than empty, and the
            // services found by the earlier call are gone as well.
            WinSCardConfig.DeniedReaderList = new List<string> { "Simulated Reader 0", "Simulated Reader 1", "Simulated Reader 2" };
            Assert.Null(manager.GetCardReaders());
            Assert.Empty(manager.CardServices);
        }

        [Fact]
        public void CardManager_ListsACardThatFailsToInitialise_AsAReaderWithoutACard()
        {
            // A card of no known series is not supported by the API.
            SimulatedReaders.Use(readers => ((JObject)SimulatedReaders.Reader(readers, 0)["card"]).Remove("series"));
            // The presenter is built before GetCardReaders runs; because it holds this same
            // manager, its queries below are expected to see the services that call creates.
            var manager = new CardManager();
            var presenter = new MainFormPresenter(null, manager, NewMiddlewareService(), null);

            var readers = manager.GetCardReaders();

            // The reader is still listed, but as though empty: no card is reported and no service
            // is returned for it, while Reader 1's card is unaffected.
            Assert.Equal("Simulated Reader 0", readers[0].Name);
            Assert.False(presenter.DoesReaderHaveCard(@"USB\VID_076B&PID_3031\SIM0"));
            Assert.Null(presenter.GetCardService(@"USB\VID_076B&PID_3031\SIM0"));
            Assert.True(presenter.DoesReaderHaveCard(@"USB\VID_076B&PID_5320\SIM1"));
        }

        [Fact]
        public void CardService_GivesTheReadersAndCardsDetails()
        {
            SimulatedReaders.Use();
            // Reader 1 is the dual-interface reader with a Series 10 card, as the asserts below
            // show.
            var service = ServiceOfReader(1);

            var card = service.GetCardDetails();

            Assert.Equal("Simulated Reader 1", card.CardReaderName);
            Assert.Equal(@"USB\VID_076B&PID_5320\SIM1", card.ReaderId);
            Assert.Equal("Simulated Card Maker", card.Manufacturer);
            Assert.Equal("Series 10", card.Series);
            Assert.Equal("1000000000000001", card.SerialNumber);
            Assert.Equal("3B D8 97 FF 81 B1 FE 45 1F 87 80 31 C1 54 60 24 32 00 F1", card.ATR);
            // The advanced details are free text, so only single lines are checked; the card lines
            // match the format of DumpSCardInfoToString, which writes one Applet line per applet.
            Assert.Contains("Card Reader Type: DualInterface (3)", service.GetAdvancedCardReaderDetails());
            Assert.Contains("Card Series: 10", service.GetAdvancedCardDetails());
            Assert.Contains("Applet: PIV", service.GetAdvancedCardDetails());
        }

        [Fact]
        public void CardService_OrdersSeries8Applets_CompatibilityFirstForIssuance_AgileFirstForViewingWithGemaltoOberthur()
        {
            // Moves the second applet of Reader 0's card to the front, so the order the card
            // reports differs from the default file and the orderings below cannot simply echo it.
            SimulatedReaders.Use(readers =>
            {
                var applets = (JArray)SimulatedReaders.Reader(readers, 0)["card"]["applets"];
                var agile = applets[1];
                agile.Remove();
                applets.Insert(0, agile);
            });

            // Under the default series 8 middleware setting, viewing puts AGILE first and issuance
            // puts COMPATIBILITY first.
            Assert.Equal(new[] { "AGILE", "COMPATIBILITY" }, ServiceOfReader(0).GetAppletsInViewingOrder().Data.Select(a => a.Name));
            Assert.Equal(new[] { "COMPATIBILITY", "AGILE" }, ServiceOfReader(0).GetAppletsInIssuanceOrder().Data.Select(a => a.Name));

            // With the series 8 middleware type changed in the shared platform data, a viewing
            // order read after an issuance order on the same service must still be AGILE first;
            // the issuance call must not leave its order in the list that viewing returns.
            CentralData.CentralData.PlatformData.Series8ActiveMiddleware = Series8MiddlewareType.GemaltoOberthur;
            var service = ServiceOfReader(0);
            service.GetAppletsInIssuanceOrder();
            Assert.Equal(new[] { "AGILE", "COMPATIBILITY" }, service.GetAppletsInViewingOrder().Data.Select(a => a.Name));

            // A card without one of the two keeps its own applet list whole from call to call.
            SimulatedReaders.Use(readers => SimulatedReaders.Reader(readers, 0)["card"]["applets"][1].Remove());
            // With the second applet gone, viewing still succeeds but keeps a null in the first
            // position where the missing applet would go. Callers must allow null entries, which
            // is why Name is read through ?. here.
            service = ServiceOfReader(0);
            service.GetAppletsInIssuanceOrder();
            Assert.True(service.GetAppletsInViewingOrder().IsSuccess);
            Assert.Equal(new[] { null, "COMPATIBILITY" }, service.GetAppletsInViewingOrder().Data.Select(a => a?.Name));
        }

        [Fact]
        public async Task CardService_SwitchesApplet_AndTellsABlankAppletFromAFailure()
        {
            var readersFile = SimulatedReaders.Use();
            var service = ServiceOfReader(0);
            // Index 1 of the viewing order is the applet with no key containers, used below.
            var applets = service.GetAppletsInViewingOrder().Data;

            // On the applet that is active first, the card has exactly one key container, so it is
            // not blank.
            var containers = await service.GetKeyContainersAsync();
            Assert.True(containers.IsSuccess);
            Assert.Equal(new[] { "auth20240105093000" }, containers.Data);
            Assert.False((await service.IsCardBlankAsync()).Data);

            // After the switch, reading containers still succeeds but gives null data rather than
            // an empty list, and IsCardBlankAsync reports true. A blank applet is a success, not a
            // failure.
            Assert.True((await service.SetActiveAppletAsync(applets[1])).IsSuccess);
            var blank = await service.GetKeyContainersAsync();
            Assert.True(blank.IsSuccess);
            Assert.Null(blank.Data);
            Assert.True((await service.IsCardBlankAsync()).Data);

            // Taken out of the reader, the card answers nothing.
            SimulatedReaders.Use(readers => ((JObject)SimulatedReaders.Reader(readers, 0)).Remove("card"));
            // The service was built before the card was removed, so these calls reach the card
            // again instead of answering from what was read earlier. Each one returns a failed
            // result rather than blank or false data.
            Assert.False((await service.GetKeyContainersAsync()).IsSuccess);
            Assert.False((await service.IsCardBlankAsync()).IsSuccess);
            Assert.False((await service.SetActiveAppletAsync(applets[0])).IsSuccess);
        }

        [Fact]
        public async Task CardService_ChecksContentValidity_AndReadsTheCardholderAuthenticationCertificate()
        {
            SimulatedReaders.Use();
            var service = ServiceOfReader(0);

            // Reader 0's card is content valid, and its authentication certificate has the DER
            // bytes of the example auth.pem.
            var valid = await service.IsCardContentValidAsync();
            var authentication = await service.GetAuthCertificateAsync();

            Assert.True(valid.IsSuccess && valid.Data);
            Assert.True(authentication.IsSuccess);
            Assert.Equal("CN=555000000001, OU=People, O=garradex", authentication.Data.Dn);
            Assert.Equal(SimulatedReaders.CertificateDer("auth.pem"), authentication.Data.CertificateBytes);

            // The same service is used after the edit, so both checks below read the changed card.
            SimulatedReaders.Use(readers =>
            {
                readers["readers"][0]["card"]["contentValid"] = false;
                ((JObject)readers["readers"][0]["card"]).Remove("authenticationCertificate");
            });
            // An invalid card is still a successful check with Data false, whereas a missing
            // certificate makes the read itself fail.
            var invalid = await service.IsCardContentValidAsync();
            Assert.True(invalid.IsSuccess);
            Assert.False(invalid.Data);
            Assert.False((await service.GetAuthCertificateAsync()).IsSuccess);
        }

        [Fact]
        public async Task CertificateHandler_ShowsAKeyContainersCertificate()
        {
            SimulatedReaders.Use();
            var service = ServiceOfReader(1);

            // Reader 1's "Digital Signature" container holds the sign.pem certificate, as the byte
            // comparison below shows.
            var certificate = await service.GetCertificateAsync("Digital Signature");
            var details = new CertificateHandler().GetCertificateInformation(certificate.Data);

            Assert.Equal("CN=Jane_Smith's garradex ID, OU=People, O=garradex", details.Details["Subject"]);
            Assert.Equal("Jane_Smith's garradex ID", details.Details["Issued To"]);
            Assert.Equal("V3", details.Details["Version"]);
            Assert.Contains("Non-Repudiation", details.Details["Key Usage"]);
            var pemLines = details.Base64.Split('\n');
            Assert.Equal("-----BEGIN CERTIFICATE-----", pemLines.First());
            Assert.Equal("-----END CERTIFICATE-----", pemLines.Last());
            Assert.All(pemLines.Skip(1).Take(pemLines.Length - 3), line => Assert.Equal(65, line.Length));
            // Take(Length-2) takes every body line but not the end marker; joined and
            // Base64-decoded, they give the certificate's DER bytes exactly.
            Assert.Equal(SimulatedReaders.CertificateDer("sign.pem"), Convert.FromBase64String(string.Concat(pemLines.Skip(1).Take(pemLines.Length - 2))));
            // The ASN.1 dump starts with the outer Sequence and includes the X.509 key usage
            // extension OID, 2.5.29.15.
            Assert.StartsWith("Sequence", details.Asn1);
            Assert.Contains("2.5.29.15", details.Asn1);
            // An unknown container name is a failed result, not null data.
            Assert.False((await service.GetCertificateAsync("No Such Container")).IsSuccess);
        }

        [Fact]
        public void MiddlewareService_DetectsTheInstalledMiddlewareFromTheUninstallRegistry()
        {
            _registry.Software("{gem-tests}", "Gemalto Middleware", "10.8.28")
                .Software("{ot-tests}", "Oberthur Middleware", "5.1.0.296")
                .Software("{s10ms-tests}", "Series 10 MS Update", "1.2.3.4");
            var service = NewMiddlewareService();

            Assert.True(service.GetAllMiddlewareDetails().IsSuccess);

            Assert.True(service.IsGemMiddlewareInstalled);
            Assert.True(service.IsOTMiddlewareInstalled);
            Assert.True(service.IsOTLatestMiddlewareVersion);
            Assert.False(service.IsS09PIVCIVMiddlewareInstalled);
            Assert.True(service.IsS10PIVCIVMiddlewareInstalled);
            var ot = service.DetectedMiddlewares["OTMiddleware"];
            Assert.Equal(("true", "Oberthur Middleware", "5.1.0.296", 5, 1, "0", "296"), (ot.Detected, ot.Name, ot.DisplayVersion, ot.VersionMajor, ot.VersionMinor, ot.Revision, ot.BuildNo));
            // An entry that is not found is still present in DetectedMiddlewares, with Detected
            // "false".
            Assert.Equal("false", service.DetectedMiddlewares["Idemia09Middleware"].Detected);
        }

        [Fact]
        public void MiddlewareService_CountsOTBuild296AsTheLatest_AndBuild295AsOlder()
        {
            // Build 295 counts as installed but not as the latest.
            _registry.Software("{ot-tests}", "Oberthur Middleware", "5.1.0.295");
            var service = NewMiddlewareService();
            service.GetAllMiddlewareDetails();
            Assert.True(service.IsOTMiddlewareInstalled);
            Assert.False(service.IsOTLatestMiddlewareVersion);

            // The same key is rewritten with build 296, and the next GetAllMiddlewareDetails call
            // on the same service reads it again.
            _registry.Software("{ot-tests}", "Oberthur Middleware", "5.1.0.296");
            service.GetAllMiddlewareDetails();
            Assert.True(service.IsOTLatestMiddlewareVersion);
        }

        [Fact]
        public async Task MiddlewareService_ReadsAndWritesTheSeries8AtrModeAndEnrollmentMode()
        {
            // Counts MiddlewareInfoUpdated events; by the assert below, the four setter calls, one
            // of them refused, raise it three times.
            var service = NewMiddlewareService();
            var updates = 0;
            service.MiddlewareInfoUpdated += (sender, e) => updates++;

            // Reading the enrollment mode fails before one is set.
            Assert.False(service.GetSeries8EnrollmentMode().IsSuccess);
            Assert.True((await service.SetSeries8ActiveMiddlewareAsync(Series8MiddlewareType.NCI)).IsSuccess);
            Assert.True((await service.SetSeries8EnrollmentModeAsync(Series8AppletType.Agile)).IsSuccess);

            Assert.Equal(Series8MiddlewareType.NCI, service.GetSeries8ActiveMiddleware().Data);
            Assert.Equal(Series8AppletType.Agile, service.GetSeries8EnrollmentMode().Data);
            // Choosing Agile stores 0 in the enrollment value of the platform settings key; a
            // seeded 1 is read as Compatibility in a later test.
            Assert.Equal(0, Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegistrySeed.SmartCardPlatformSettings).GetValue("EnableNHSEnrollment"));
            Assert.True((await service.SetSeries8EnrollmentModeAsync(Series8AppletType.Compatibility)).IsSuccess);
            Assert.Equal(Series8AppletType.Compatibility, service.GetSeries8EnrollmentMode().Data);
            // A successful set also updates the shared platform data, not only the registry.
            Assert.Equal(Series8AppletType.Compatibility, CentralData.CentralData.PlatformData.Series8EnrollmentMode);
            // Piv is not accepted as a series 8 enrollment mode.
            Assert.False((await service.SetSeries8EnrollmentModeAsync(Series8AppletType.Piv)).IsSuccess);
            Assert.Equal(3, updates);

            // However often the ATR mode is set, the platform tells the API of a change once.
            await service.SetSeries8ActiveMiddlewareAsync(Series8MiddlewareType.Authentic);
            // Reads the private OnATRModeChanged delegate of the platform singleton by reflection.
            // A single subscriber after two ATR mode sets shows that the handler is attached once,
            // not on each set.
            var atrModeChanged = (Delegate)typeof(CMSPlatformMethods.CMSPlatform).GetField("OnATRModeChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CMSPlatformMethods.CMSPlatform.GetInstance);
            Assert.Single(atrModeChanged.GetInvocationList());
        }

        [Fact]
        public async Task MiddlewareService_SetsAndReadsThePreferredProcessorPerCardSeries()
        {
            var service = NewMiddlewareService();

            // CONTACTED_NXP_AUTHENTIC for series 9 is read back unchanged and is stored in the
            // platform data as ProcessorType.NXP.
            Assert.True((await service.SetActiveProcessorAsync(9, SCardInterfaceProviderType.CONTACTED_NXP_AUTHENTIC)).IsSuccess);

            Assert.Equal(SCardInterfaceProviderType.CONTACTED_NXP_AUTHENTIC, service.GetActiveProcessor(9).Data);
            Assert.Equal(ProcessorType.NXP, CentralData.CentralData.PlatformData.Series9ActiveProcessor);
            // Series 7 is not a handled series, so both the read and the synchronous set fail.
            Assert.False(service.GetActiveProcessor(7).IsSuccess);
            Assert.False(service.SetActiveProcessor(7, SCardInterfaceProviderType.CT_API).IsSuccess);
        }

        [Fact]
        public void PlatformDataCollector_StoresWhatTheMiddlewareServiceFinds()
        {
            // Seeds a series 9 uninstall entry, and platform settings with an ATR mode and an
            // enrollment value of 1.
            _registry.Software("{s09-tests}", "Series 9 Middleware", "9.0.1.2")
                .Key(RegistrySeed.SmartCardPlatformSettings, ("ATRMode", "SERIES8_NXP_AUTHENTIC_40K"), ("EnableNHSEnrollment", 1));
            var service = NewMiddlewareService();
            // The series 10 processor is set on the service before collecting, so the collector
            // has something to copy.
            service.SetActiveProcessor(10, SCardInterfaceProviderType.CONTACTED_GEMALTO_SMARTCAFE);

            // Collecting copies what the service finds into CentralData's PlatformData and into
            // the diagnostics Middleware.
            new PlatformDataCollector(service).CollectPlatformData();

            var platform = CentralData.CentralData.PlatformData;
            Assert.True(platform.IsS09PIVCIVMiddlewareInstalled);
            Assert.False(platform.IsAnyOTMiddlewareInstalled);
            Assert.Equal(ProcessorType.Gemalto, platform.Series10ActiveProcessor);
            // The seeded ATRMode string maps to Series8MiddlewareType.Authentic, and the
            // enrollment value 1 maps to Compatibility.
            Assert.Equal(Series8MiddlewareType.Authentic, platform.Series8ActiveMiddleware);
            Assert.Equal(Series8AppletType.Compatibility, platform.Series8EnrollmentMode);
            // The collector fills the diagnostics middleware list under its own key, with the name
            // from the uninstall entry.
            Assert.Equal("Series 9 Middleware", CentralData.CentralData.DiagnosticsData.Middleware.DetectedMiddlewares["Idemia09Middleware"].Name);
        }

        [Fact]
        public void CardEnvironmentStarter_PutsSeries8CardsOnTheProcessorTheOTMiddlewareCallsFor()
        {
            var service = NewMiddlewareService();
            // The starter and its collector share this service, so the processor a run sets can be
            // read back through the service.
            var starter = new CardEnvironmentStarter(new PlatformDataCollector(service), service);

            // Without OT middleware series 8 cards go to the Microsoft PKCS#11 processor...
            starter.StartCardEnvironment();
            Assert.Equal(SCardInterfaceProviderType.SCardInterfaceProviderType_MicrosoftPKCS11, service.GetActiveProcessor(8).Data);

            // ... with the latest one to its own middleware ...
            _registry.Software("{ot-tests}", "Oberthur Middleware", "5.1.0.296");
            starter.StartCardEnvironment();
            Assert.Equal(SCardInterfaceProviderType.CT_API, service.GetActiveProcessor(8).Data);

            // ... and an older one leaves the processor as it is.
            _registry.Software("{ot-tests}", "Oberthur Middleware", "5.1.0.200");
            // Set by hand first, so the run with the older build has a value that it must keep.
            service.SetActiveProcessor(8, SCardInterfaceProviderType.CONTACTED_SERIES_8);
            starter.StartCardEnvironment();
            Assert.Equal(SCardInterfaceProviderType.CONTACTED_SERIES_8, service.GetActiveProcessor(8).Data);
            // The processor stored for the check reads back as what the API holds.
            Assert.Equal(SCardInterfaceProviderType.CONTACTED_SERIES_8, CentralData.CentralData.PlatformData.Series8ActiveProcessor.ToApiProcessorType());
            // Converting CONTACTED_NXP_NCI to the program's ProcessorType and back gives the same
            // API value.
            Assert.Equal(SCardInterfaceProviderType.CONTACTED_NXP_NCI, SCardInterfaceProviderType.CONTACTED_NXP_NCI.ToMyProcessorType().ToApiProcessorType());
        }

        [Fact]
        public void CardEnvironmentStarter_TakesTheDeniedReadersFromTheMachineSettings()
        {
            // The machine setting names one reader to deny.
            _registry.Key(@"SOFTWARE\GARRADEX\Card Utility", ("DeniedReaderList", "Simulated Reader 2"));
            SimulatedReaders.Use();
            var service = NewMiddlewareService();

            // Starting the environment loads that list into WinSCardConfig, and a CardManager made
            // afterwards leaves that reader out; Dispose clears the list afterwards.
            new CardEnvironmentStarter(new PlatformDataCollector(service), service).StartCardEnvironment();

            Assert.Equal(new[] { "Simulated Reader 2" }, WinSCardConfig.DeniedReaderList);
            Assert.Equal(new[] { "Simulated Reader 0", "Simulated Reader 1" }, new CardManager().GetCardReaders().Select(r => r.Name));
        }
    }
}
