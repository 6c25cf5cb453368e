/*
 * Writes the installed-software section of a diagnostic report to an output control, after first
 * awaiting the presenter's load of installed software. Each check reads the same shared
 * installed-software map from the central diagnostics data. Each check prints the name, version
 * and formatted install date of what it finds, then ends with a blank line. Findings are split
 * between two caller-owned lists: problems the user must act on go to the errors list, and notable
 * facts go to the summary list. The constructor writes the section header at once, so build the
 * object just before calling OutputData; the fixed order of checks sets the report's layout.
 */
using CardUtility.CentralData;
using CardUtility.Core;
using CardUtility.CrossCutter;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CardUtility.UI
{
    public class OutputInstalledSoftware
    {
        private IMainFormPresenter _presenter;
        private IDiagnosticCheckOutputControl _outputControl;
        /// <summary>
        /// Shared with the caller: entries appended here are problems the user needs to fix, and
        /// this class only adds to the list, never clears it.
        /// </summary>
        private List<string> _errorsToUser;
        /// <summary>
        /// Also caller-owned; receives informational findings, such as a detected identity agent or
        /// product family, rather than problems.
        /// </summary>
        private List<string> _diagnosticSummary;

        public OutputInstalledSoftware(IMainFormPresenter presenter, IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary;

            // The header is written at construction time, before any check output, so creating the
            // object already changes the output control.
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Installed Software\n\n");
        }

        public async Task OutputData()
        {
            // Awaited before any check runs, so whatever the presenter loads is in place before
            // the checks read the shared installed-software map. The checks that follow are
            // synchronous and run in this order, and the last three each open their own separator.
            await _presenter.GetInstalledSoftware();
            CM_Installed();
            SRA_Installed();
            IA_Installed();
            VMWare_Installed();
            IdentityHub_Installed();
            NativeBridge_Installed();
            Isosec_Installed();
            Imprivata_Installed();
            TicketApi();
        }

        private void CM_Installed()
        {
            // The map is keyed by exact product display name, and each value is indexed by
            // "InstallDate" and "Version".
            var installedSoftware = CentralData.CentralData.DiagnosticsData.InstalledSoftware;
            if (installedSoftware.ContainsKey("NHS Credential Management"))
            {
                var installData = installedSoftware["NHS Credential Management"];
                var formattedInstallDate = Utility.FormatInstallDate(installData["InstallDate"]);
                var versionNumber = installData["Version"];
                int majorVersion;
                // Only the first character of the version is parsed as the major number. For
                // "3.2.1" that gives 3, so the identity agent is also reported as present. For
                // "2.9" it gives 2, so that line is skipped. A non-digit first character makes
                // TryParse fail, and the extra line is simply omitted.
                if (int.TryParse(versionNumber.Substring(0, 1), out majorVersion) && majorVersion >= 3)
                {
                    _outputControl.AddText("CIS2 Identity Agent is installed.\n");
                    _diagnosticSummary.Add("CIS2 Identity Agent is installed\n");
                }

                _outputControl.AddText("NHS Credential Management is installed.\n");
                _outputControl.AddText($"Version is {versionNumber}.\n");
                _outputControl.AddText($"Installed date is {formattedInstallDate}.\n");
            }
            else
            {
                _outputControl.AddText("NHS Credential Management is NOT installed.\n");
                // Among the fixed-name product checks, this is the only missing product that is
                // recorded as a user-facing error.
                _errorsToUser.Add("NHS Credential Management needs to be installed.\n");
            }

            _outputControl.AddText("\n");
        }

        private void SRA_Installed()
        {
            var installedSoftware = CentralData.CentralData.DiagnosticsData.InstalledSoftware;
            // Purely informational: neither presence nor absence adds anything to the errors or
            // summary lists.
            if (installedSoftware.ContainsKey("NHS England Secure Robot Authentication"))
            {
                var installData = installedSoftware["NHS England Secure Robot Authentication"];
                var formattedInstallDate = Utility.FormatInstallDate(installData["InstallDate"]);
                _outputControl.AddText("NHS England Secure Robot Authentication is installed.\n");
                _outputControl.AddText($"Version is {installData["Version"]}.\n");
                _outputControl.AddText($"Installed date is {formattedInstallDate}.\n");
            }
            else
            {
                _outputControl.AddText("NHS England Secure Robot Authentication is NOT installed.\n");
            }

            _outputControl.AddText("\n");
        }

        private void IA_Installed()
        {
            var installedSoftware = CentralData.CentralData.DiagnosticsData.InstalledSoftware;
            // Unlike the exact-name checks, this matches any key that contains the name with or
            // without a space, so several differently named installs can all be listed.
            var matchedKvpsWithSpaces = installedSoftware.Where(kvp => kvp.Key.Contains("Identity Agent"));
            var matchedKvpsWithoutSpaces =  installedSoftware.Where(kvp => kvp.Key.Contains("IdentityAgent"));

            // Concat keeps the spaced matches first, then the unspaced ones. The query is
            // deferred, so Count and the loop below each re-scan the map.
            var matchedKvps = matchedKvpsWithSpaces.Concat(matchedKvpsWithoutSpaces);
            // An empty result only prints a notice and records no error; the loop below then adds
            // nothing.
            if (matchedKvps.Count() == 0)
            {
                _outputControl.AddText("No Identity Agent was detected.\n");
            }
            foreach (var kvp in matchedKvps)
            {
                var installationName = kvp.Key;
                var formattedInstallDate = Utility.FormatInstallDate(kvp.Value["InstallDate"]);
                _outputControl.AddText(installationName + " is installed.\n");
                _outputControl.AddText($"Version is {kvp.Value["Version"]}.\n");
                _outputControl.AddText($"Installed date is {formattedInstallDate}.\n");
            }

            _outputControl.AddText("\n");
        }

        private void VMWare_Installed()
        {
            var installedSoftware = CentralData.CentralData.DiagnosticsData.InstalledSoftware;
            // Informational only, like the robot-authentication check: no list is touched in
            // either branch.
            if (installedSoftware.ContainsKey("VMware Horizon Client"))
            {
                var installData = installedSoftware["VMware Horizon Client"];
                var formattedInstallDate = Utility.FormatInstallDate(installData["InstallDate"]);
                _outputControl.AddText("VMware Horizon Client is installed.\n");
                _outputControl.AddText($"Version is {installData["Version"]}.\n");
                _outputControl.AddText($"Installed date is {formattedInstallDate}.\n");
            }
            else
            {
                _outputControl.AddText("VMware Horizon Client is NOT installed.\n");
            }

            _outputControl.AddText("\n");
        }

        private void IdentityHub_Installed()
        {
            var installedSoftware = CentralData.CentralData.DiagnosticsData.InstalledSoftware;
            if (installedSoftware.ContainsKey("NHS Identity Hub"))
            {
                var installData = installedSoftware["NHS Identity Hub"];
                var formattedInstallDate = Utility.FormatInstallDate(installData["InstallDate"]);
                _outputControl.AddText("NHS Identity Hub is installed.\n");
                _outputControl.AddText($"Version is {installData["Version"]}.\n");
                _outputControl.AddText($"Installed date is {formattedInstallDate}.\n");
                // Here presence, not absence, is the problem: a found install is reported to the
                // user as needing replacement.
                _errorsToUser.Add("NHS Identity Hub needs to be removed and NHS Credential Management installed instead.\n");
            }
            else
            {
                _outputControl.AddText("NHS Identity Hub is NOT installed.\n");
            }

            _outputControl.AddText("\n");
        }

        private void NativeBridge_Installed()
        {
            var installedSoftware = CentralData.CentralData.DiagnosticsData.InstalledSoftware;
            if (installedSoftware.ContainsKey("HSCIC Native Bridge"))
            {
                var installData = installedSoftware["HSCIC Native Bridge"];
                var formattedInstallDate = Utility.FormatInstallDate(installData["InstallDate"]);
                _outputControl.AddText("HSCIC Native Bridge is installed.\n");
                _outputControl.AddText($"Version is {installData["Version"]}.\n");
                _outputControl.AddText($"Installed date is {formattedInstallDate}.\n");
                // Presence again counts as a problem, so the advice goes both to the report and to
                // the errors list.
                _outputControl.AddText("HSCIC Native Bridge should be removed along with the NHS Chrome extension if it is installed.\n");
                _errorsToUser.Add("HSCIC Native Bridge should be removed along with the NHS Chrome extension if it is installed\n");
            }
            else
            {
                _outputControl.AddText("HSCIC Native Bridge is NOT installed.\n");
            }

            _outputControl.AddText("\n");
        }

        private void Isosec_Installed()
        {
            var installedSoftware = CentralData.CentralData.DiagnosticsData.InstalledSoftware;           
            // Opens a separate report section, so each of these vendor groups appears under its
            // own header after the general checks.
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Isosec\n\n");
            // The substring match catches every product whose name contains the vendor name,
            // rather than one fixed entry.
            var matchedKvps = installedSoftware.Where(kvp => kvp.Key.Contains("Isosec"));
            if (matchedKvps.Count() == 0)
            {
                _outputControl.AddText("No Isosec products were detected.\n");
            }
            else
            {
                // A single summary entry is added however many products matched.
                _diagnosticSummary.Add("Isosec products are installed.\n");
            }
            foreach (var kvp in matchedKvps)
            {
                var installationName = kvp.Key;
                var formattedInstallDate = Utility.FormatInstallDate(kvp.Value["InstallDate"]);
                _outputControl.AddText(installationName + " is installed.\n");
                _outputControl.AddText($"Version is {kvp.Value["Version"]}.\n");
                _outputControl.AddText($"Installed date is {formattedInstallDate}.\n");
            }

            _outputControl.AddText("\n");
        }

        private void Imprivata_Installed()
        {
            var installedSoftware = CentralData.CentralData.DiagnosticsData.InstalledSoftware;
            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("Imprivata\n\n");
            // Same pattern as the previous section: any key containing the vendor name matches,
            // and one summary line is added for any number of matches.
            var matchedKvps = installedSoftware.Where(kvp => kvp.Key.Contains("Imprivata"));
            if (matchedKvps.Count() == 0)
            {
                _outputControl.AddText("No Imprivata products were detected.\n");
            }
            else
            {
                _diagnosticSummary.Add("Imprivata products are installed.\n");
            }
            foreach (var kvp in matchedKvps)
            {
                var installationName = kvp.Key;
                var formattedInstallDate = Utility.FormatInstallDate(kvp.Value["InstallDate"]);
                _outputControl.AddText(installationName + " is installed.\n");
                _outputControl.AddText($"Version is {kvp.Value["Version"]}.\n");
                _outputControl.AddText($"Installed date is {formattedInstallDate}.\n");
            }

            _outputControl.AddText("\n");
        }

        private void TicketApi()
        {
            _outputControl.AddText("=============================================================================\n");
            // Checks a flag and version held separately in the central diagnostics data, not in
            // the installed-software map.
            if (CentralData.CentralData.DiagnosticsData.IsTicketApiDllPresent)
            {
                _outputControl.AddText("TicketApiDll.dll is present.\n");
                _outputControl.AddText($"Version number is: {CentralData.CentralData.DiagnosticsData.TicketApiDllVersion}.\n");
            }
            else
            {
                _outputControl.AddText("TicketApiDll.dll is NOT present\n");
                // A missing library is recorded as a user-facing error as well as shown in the
                // report.
                _errorsToUser.Add("TicketApiDll.dll is NOT present\n");
            }

            _outputControl.AddText("\n");
        }
    }
}
