/*
 * Prints several groups of registry values fetched through the presenter and cross-checks a few of
 * them, appending problems to the shared error list. OutputData runs the sections in a fixed order
 * because later ones depend on state left by earlier ones. NHSIARegistryInfo stores
 * CardRemovalCheck and TrustedCertificateIssuers into CentralData's DiagnosticsData, and
 * SCardCryptoApiRegistryInfo then compares its own TrustedCertificateIssuers with that stored
 * value. Each async section is awaited before the next begins, so their output never interleaves.
 * The enrollment section reads PlatformData, and the OT Calais section reads the
 * IsLatestOTInstalled middleware flag.
 */
using CardUtility.CrossCutter;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using CardUtility.CentralData;

namespace CardUtility.UI
{
    public class OutputRegistryInfo
    {
        private IMainFormPresenter _presenter;
        private Core.IDiagnosticCheckOutputControl _outputControl;

        List<string> _errorsToUser;
        List<string> _diagnosticSummary;

        public OutputRegistryInfo(IMainFormPresenter presenter, Core.IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;

        }

        public async Task OutputData()
        {
            // This call must stay before SCardCryptoApiRegistryInfo, which reads the
            // TrustedCertificateIssuers value this call leaves in DiagnosticsData.
            await NHSIARegistryInfo();
            await CMRegistryInfo();
            await SRARegistryInfo();
            await SCardCryptoApiRegistryInfo();
            NHSEnrollmentRegistryInfo();
            await OTCalaisRegistryInfo();

        }

        private async Task NHSIARegistryInfo()
        {
            // The text default acts as a marker for not found. It is written to DiagnosticsData
            // before the fetch, which clears values from any earlier run, and it stays there when
            // the key is absent. A registry value that is literally default is therefore also
            // treated as not set.
            string brokenSpringCheckInfo = "default";
            string trustedCertificateIssuers = "default";
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("NHS IA Registry Information\n");

            CentralData.CentralData.DiagnosticsData.BrokenSpringCheckInfo = brokenSpringCheckInfo;
            CentralData.CentralData.DiagnosticsData.TrustedCertificateIssuers = trustedCertificateIssuers;

            // Each entry maps a registry path to its name/value pairs. The result must be
            // non-null, since the loops below enumerate it directly.
            var nhsIARegistryInfo = await _presenter.GetNHSIARegistryInfo();

            foreach (var item in nhsIARegistryInfo)
            {
                _outputControl.AddText("Registry values under: " + item.Key + ":\n");
                foreach (var keyPair in item.Value)
                {
                    _outputControl.AddText(keyPair.Key + " " + keyPair.Value + "\n");
                    // If the same value name appears under several paths, the last one enumerated
                    // is the one stored.
                    if (keyPair.Key == "CardRemovalCheck")
                    {
                        CentralData.CentralData.DiagnosticsData.BrokenSpringCheckInfo = keyPair.Value;
                    }
                    if (keyPair.Key == "TrustedCertificateIssuers")
                    {
                        CentralData.CentralData.DiagnosticsData.TrustedCertificateIssuers = keyPair.Value;
                    }
                }
                _outputControl.AddText("\n");
            }
        }

        private async Task CMRegistryInfo()
        {
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("NHS Credential Management Registry Information\n");

            // These values are only printed. Nothing here is stored or checked, and no error is
            // added.
            var cmRegistryInfo = await _presenter.GetCMRegistryInfo();

            foreach (var item in cmRegistryInfo)
            {
                _outputControl.AddText("Registry values under: " + item.Key + ":\n");
                foreach (var keyPair in item.Value)
                {
                    _outputControl.AddText(keyPair.Key + " " + keyPair.Value + "\n");
                }
                _outputControl.AddText("\n");
            }
        }

        private async Task SRARegistryInfo()
        {
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("SRA Registry Information\n");

            // This uses the same print-only pattern as CMRegistryInfo.
            var sraRegistryInfo = await _presenter.GetSRARegistryInfo();

            foreach (var item in sraRegistryInfo)
            {
                _outputControl.AddText("Registry values under: " + item.Key + ":\n");
                foreach (var keyPair in item.Value)
                {
                    _outputControl.AddText(keyPair.Key + " " + keyPair.Value + "\n");
                }
                _outputControl.AddText("\n");
            }
        }

        private async Task SCardCryptoApiRegistryInfo()
        {
            // Empty means not found, and it stays empty when no path has the key. An empty
            // registry value therefore cannot be told apart from a missing one.
            string sCardCryptoApiTrustedCertificateIssuers = string.Empty;

            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("SCardCryptoApi Registry Information\n");

            var sCardCryptoApiRegistryInfo = await _presenter.GetSCardCryptoApiInfo();

            foreach (var item in sCardCryptoApiRegistryInfo)
            {
                _outputControl.AddText("Registry values under: " + item.Key + ":\n");
                foreach (var keyPair in item.Value)
                {
                    _outputControl.AddText(keyPair.Key + " " + keyPair.Value + "\n");
                    if (keyPair.Key == "TrustedCertificateIssuers")
                    {
                        sCardCryptoApiTrustedCertificateIssuers = keyPair.Value;
                    }
                }
                _outputControl.AddText("\n");
            }

            // The cross-check runs only when the IA registry supplied the key. Worked cases: IA
            // value X with no value here gives the not-set warning; X here and Y there gives the
            // mismatch warning; X in both prints nothing. The comparison is exact and
            // case-sensitive. When the IA key is absent, nothing is checked, even if this area
            // sets a value.
            if (CentralData.CentralData.DiagnosticsData.TrustedCertificateIssuers != "default")
            {
                if (sCardCryptoApiTrustedCertificateIssuers == string.Empty)
                {
                    _outputControl.AddText("TrustedCertificateIssuers is set in IA registry, but not in SCardCryptoApi registry area. ");
                    _outputControl.AddText("Whether or not this is a problem depends on the use of certain applications that do prescription signing.\n");
                    _errorsToUser.Add("TrustedCertificateIssuers is set in IA registry, but not in SCardCryptoApi registry area. Whether or not this is a problem depends on the use of certain applications that do prescription signing.\n");
                    _outputControl.AddText("\n");
                }
                else if (sCardCryptoApiTrustedCertificateIssuers != CentralData.CentralData.DiagnosticsData.TrustedCertificateIssuers)
                {
                    _outputControl.AddText("TrustedCertificateIssuers is set in IA registry, but does not match what is set in SCardCryptoApi area in the registry.\n");
                    _errorsToUser.Add("TrustedCertificateIssuers is set in IA registry, but does not match what is set in SCardCryptoApi area in the registry.\n");
                    _outputControl.AddText("\n");
                }
            }
        }

        /// <summary>
        /// This section is synchronous: it reads the enrollment mode already held in PlatformData
        /// instead of calling the presenter. Agile is the only outcome without an error.
        /// Compatibility and every other value each add one line.
        /// </summary>
        private void NHSEnrollmentRegistryInfo()
        {
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("NHS Enrollment Registry Key For Series 8 Cards\n");

            if (CentralData.CentralData.PlatformData.Series8EnrollmentMode == Model.Types.Series8AppletType.Agile) //agile
            {
                _outputControl.AddText("EnableNHSEnrollment registry key set to 0 - ie: set to Agile applet.\n");
            }
            else if (CentralData.CentralData.PlatformData.Series8EnrollmentMode == Model.Types.Series8AppletType.Compatibility) //compatibility
            {
                _outputControl.AddText("EnableNHSEnrollment registry key set to 1 - ie: set to Compatibility applet.\n");
                _errorsToUser.Add("EnableNHSEnrollment registry key set to 1.  It should be set to 0.\n");
            }
            else
            {
                _outputControl.AddText("EnableNHSEnrollment registry key does not exist or could not be read.\n");
                _errorsToUser.Add("EnableNHSEnrollment registry key does not exist or could not be read.\n");
            }
            _outputControl.AddText("\n");
        }

        private async Task OTCalaisRegistryInfo()
        {
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("OT Calais Registry Information\n");
            //Need to do this after checking if middleware been installed

            var otCalaisRegistryInfo = await _presenter.GetOTCalaisRegistryInfo();

            // The flag is captured once, so every ATR value in this section is judged against the
            // same middleware state.
            bool latestSeries8Installed = CentralData.CentralData.DiagnosticsData.Middleware.IsLatestOTInstalled;

            foreach (var item in otCalaisRegistryInfo)
            {
                // Cleared for each key, so a key with no ATR value prints nothing.
                string atrInfo = string.Empty;
                _outputControl.AddText("Registry values under: " + item.Key + ":\n");
                foreach (var keyPair in item.Value)
                {
                    _outputControl.AddText(keyPair.Key + ": " + keyPair.Value + "\n");

                    // The ATR value is lower-cased before the prefix test, so FF and ff both pass,
                    // while a value such as ab12 fails and adds an error line. When the latest
                    // middleware flag is false, the ATR value is never examined. All other value
                    // names are only printed.
                    if (keyPair.Key == "ATR")
                    {
                        if (latestSeries8Installed)
                        {
                            if (keyPair.Value.ToLower().StartsWith("ff"))
                            {
                                atrInfo = "OT middleware is installed, so ATR correctly starts with ff\n";
                            }
                            else
                            {
                                // Each failing ATR adds its own error line. The atrInfo variable
                                // keeps only the last verdict for this key, though, so one verdict
                                // line is printed per key.
                                atrInfo = "OT middleware is installed, but ATR does NOT start in ff so is NOT correct.\n";
                                _errorsToUser.Add("OT middleware is installed, but calais registry settings not correct.\n");
                            }
                        }
                        else
                        {
                            atrInfo = "OT middleware is NOT installed, so ATR in calais registry does not matter.\n";
                        }
                    }

                }
                // The verdict is printed after all of the key's values, so it appears below them
                // rather than next to the ATR line.
                _outputControl.AddText(atrInfo);
                _outputControl.AddText("\n");
            }
        }
    }
}
