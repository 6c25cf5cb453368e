/*
 * Fetches the installed smartcard reader devices from the presenter, prints each device's
 * properties to the diagnostic output, and checks its driver against the one expected for that
 * reader model. OutputData walks the devices and sends each one to at most one private checker
 * through a first-match chain, first on the hardware id and last on manufacturer and device name.
 * Each checker prints whether the driver matches. On a mismatch it also appends user-facing lines
 * to the error list shared with the caller. Checkers for readers built into card printers also set
 * the shared IsRA flag in CentralData's DiagnosticsData.
 */
using CardUtility.CrossCutter;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using CardUtility.CentralData;

namespace CardUtility.UI
{
    public class OutputCardReaderDrivers
    {
        private IMainFormPresenter _presenter;
        private Core.IDiagnosticCheckOutputControl _outputControl;

        /// <summary>
        /// The caller owns this list, and only its reference is stored, so every line the checkers
        /// append here is visible to whoever created the list.
        /// </summary>
        List<string> _errorsToUser;
        List<string> _diagnosticSummary;

        public OutputCardReaderDrivers(IMainFormPresenter presenter, Core.IDiagnosticCheckOutputControl outputControl, List<string> errorsToUser, List<string> diagnosticSummary)
        {
            _presenter = presenter;
            _outputControl = outputControl;
            _errorsToUser = errorsToUser;
            _diagnosticSummary = diagnosticSummary; 
        }

        public async Task OutputData()
        {
            // Each entry is a string-to-string dictionary describing one device, and the entries
            // are reported in the order the presenter returned them.
            var driverList = await _presenter.GetDriverInfo();

            _outputControl.AddText("=============================================================================\n");
            _outputControl.AddText("All Smartcard Readers and associated drivers\n");
            _outputControl.AddText("\n");

            foreach (Dictionary<string, string> device in driverList)
            {
                // The dictionary indexer is used for eight fixed keys, so each device entry must
                // contain all of them or a KeyNotFoundException stops the report partway through.
                var manufacturer = device["manufacturer"];
                var deviceName = device["deviceName"];
                var hardwareId = device["hardwareId"];
                var driverProviderName = device["driverProviderName"];
                var driverVersion = device["driverVersion"];
                var driverDate = device["driverDate"];
                var description = device["description"];
                var deviceId = device["deviceId"];

                _outputControl.AddText("Manufacturer: " + manufacturer + "\n");
                _outputControl.AddText("Device name: " + deviceName + "\n");
                _outputControl.AddText("Hardware Id: " + hardwareId + "\n");
                _outputControl.AddText("Driver Provider: " + driverProviderName + "\n");
                _outputControl.AddText("Driver version: " + driverVersion + "\n");
                _outputControl.AddText("Driver date: " + driverDate + "\n");
                _outputControl.AddText("Description: " + description + "\n");
                _outputControl.AddText("Device Id: " + deviceId + "\n");

                // The chain is first-match, so a device reaches exactly one checker or the unknown
                // branch. For example, a hardware id containing VID_076B, PID_5412 and MI_01 goes
                // only to Hid_Omnikey_5122. The same id with neither MI_00 nor MI_01 fails every
                // id test, then meets the manufacturer test and, failing that, the unknown branch.
                // Contains is an ordinal, case-sensitive match, so lower-case vid_076b would not
                // match.
                if (hardwareId.Contains("VID_0A5C"))
                {
                    Broadcom(driverProviderName, driverVersion, driverDate);
                }
                else if (hardwareId.Contains("VID_058F"))
                {
                    Alcor(driverProviderName, driverVersion, driverDate);
                }
                else if (hardwareId.Contains("VID_076B") && hardwareId.Contains("PID_3021"))
                {
                    Hid_Omnikey_3x21_Philippines(driverProviderName, driverVersion, driverDate);
                }
                else if (hardwareId.Contains("VID_076B") && hardwareId.Contains("PID_3031"))
                {
                    Hid_Omnikey_3x21_Mexico(driverProviderName, driverVersion, driverDate);
                }
                else if (hardwareId.Contains("VID_076B") && hardwareId.Contains("PID_5320"))
                {
                    Hid_Omnikey_5x21(driverProviderName, driverVersion, driverDate);
                }
                else if (hardwareId.Contains("VID_076B") && hardwareId.Contains("PID_5412") && hardwareId.Contains("MI_01"))
                {
                    Hid_Omnikey_5122(driverProviderName, driverVersion, driverDate);
                }
                else if (hardwareId.Contains("VID_076B") && hardwareId.Contains("PID_5412") && hardwareId.Contains("MI_00"))
                {
                    Hid_Omnikey_5122CL(driverProviderName, driverVersion, driverDate);
                }
                else if (hardwareId.Contains("VID_076B") && hardwareId.Contains("PID_5121"))
                {
                    MicrosoftDriver(driverProviderName, driverVersion, driverDate);
                }

                else if (manufacturer == "Elatec" && deviceName == "SmartCard Slot")
                {
                    DOH300_Elatec(driverProviderName, driverVersion, driverDate);
                }

                else
                {
                    // An unrecognised reader is reported rather than judged. One summary line
                    // naming its manufacturer and device name goes to the error list.
                    _outputControl.AddText("This is not a Card Reader that is explicitly checked for by this diagnostic tool\n");
                    _outputControl.AddText("It is unknown whether the correct card reader driver is installed or not\n");
                    _outputControl.AddText("This card reader may or may not work correctly with NHS smartcards\n");
                    _errorsToUser.Add("Unknown card reader: " + manufacturer + " " + deviceName + ".  See output for details.\n");
                }

                // A blank line closes each device's block, whichever branch ran.
                _outputControl.AddText("\n");

            }
        }

        /// <summary>
        /// Only a substring test on the provider name decides the result, so any provider string
        /// containing Microsoft passes whatever the version or date. On failure, the same two
        /// advice lines go to both the output and the error list.
        /// </summary>
        private void Broadcom(string driverProviderName, string driverVersion, string driverDate)
        {
            _outputControl.AddText("Broadcom Card Reader\n");
            _outputControl.AddText("NHS Supported Card Reader\n");
            if (driverProviderName.Contains("Microsoft"))
            {
                _outputControl.AddText("Correct driver is installed\n");
            }
            else
            {
                _outputControl.AddText("Correct driver is NOT installed\n");
                _outputControl.AddText("Please go to the Broadcom website to get the correct driver.\n");
                _errorsToUser.Add("Broadcom card reader, incorrect driver installed.\n");
                _errorsToUser.Add("Please go to the Broadcom website to get the correct driver.\n");
            }
        }

        /// <summary>
        /// This follows the same pattern as the method above: a substring test on the provider name
        /// alone decides the result.
        /// </summary>
        private void Alcor(string driverProviderName, string driverVersion, string driverDate)
        {
            _outputControl.AddText("Alcor Card Reader\n");
            _outputControl.AddText("NHS Supported Card Reader\n");
            if (driverProviderName.Contains("Alcor"))
            {
                _outputControl.AddText("Correct driver is installed\n");
            }
            else
            {
                _outputControl.AddText("Correct driver is NOT installed\n");
                _outputControl.AddText("Please go to the Alcor website to get the correct driver.\n");
                _errorsToUser.Add("Alcor card reader, incorrect driver installed.\n");
                _errorsToUser.Add("Please go to the Alcor website to get the correct driver.\n");
            }
        }

        /// <summary>
        /// This passes only when provider, version and date all equal the expected strings exactly.
        /// The date is compared as text, so the same day written in another format or with
        /// different zero padding counts as wrong. The expected triple is identical to the one in
        /// Hid_Omnikey_5x21.
        /// </summary>
        private void Hid_Omnikey_3x21_Philippines(string driverProviderName, string driverVersion, string driverDate)
        {

            _outputControl.AddText("NHS Supported Card Reader\n");
            if (driverProviderName == "HID Global" && driverVersion == "1.2.29.156" && driverDate == "25/05/2017")
            {
                _outputControl.AddText("Correct driver is installed\n");
            }
            else
            {
                _outputControl.AddText("Correct driver is NOT installed\n");
                _outputControl.AddText("Please install this driver:\n");
                _outputControl.AddText("https://www.hidglobal.com/drivers/29765\n");
                _errorsToUser.Add("HID Omnikey 3x21 card reader, incorrect driver installed.\n");
                _errorsToUser.Add("Please install this driver:\n");
                _errorsToUser.Add("https://www.hidglobal.com/drivers/29765\n");
            }
        }

        /// <summary>
        /// The expected provider, version and date match those in Hid_Omnikey_5122 and
        /// Hid_Omnikey_5122CL, so one installed driver satisfies all three checks. On failure,
        /// three lines go to the error list, the last being the download line.
        /// </summary>
        private void Hid_Omnikey_3x21_Mexico(string driverProviderName, string driverVersion, string driverDate)
        {
            _outputControl.AddText("NHS Supported Card Reader\n");
            if (driverProviderName == "HID Global" && driverVersion == "2.3.4.121" && driverDate == "04/08/2021")
            {
                _outputControl.AddText("Correct driver is installed\n");
            }
            else
            {
                _outputControl.AddText("Correct driver is NOT installed\n");
                _outputControl.AddText("Please install this driver:\n");
                _outputControl.AddText("https://www.hidglobal.com/drivers/39910\n");
                _errorsToUser.Add("HID Omnikey 3x21 card reader, incorrect driver installed.\n");
                _errorsToUser.Add("Please install this driver:\n");
                _errorsToUser.Add("https://www.hidglobal.com/drivers/39910\n");
            }
        }
        /// <summary>
        /// This uses the same exact three-way comparison as Hid_Omnikey_3x21_Philippines and
        /// differs only in the reader name in the error text.
        /// </summary>
        private void Hid_Omnikey_5x21(string driverProviderName, string driverVersion, string driverDate)
        {
            _outputControl.AddText("NHS Supported Card Reader\n");
            if (driverProviderName == "HID Global" && driverVersion == "1.2.29.156" && driverDate == "25/05/2017")
            {
                _outputControl.AddText("Correct driver is installed\n");
            }
            else
            {
                _outputControl.AddText("Correct driver is NOT installed\n");
                _outputControl.AddText("Please install this driver:\n");
                _outputControl.AddText("https://www.hidglobal.com/drivers/29765\n");
                _errorsToUser.Add("HID Omnikey 5x21 card reader, incorrect driver installed.\n");
                _errorsToUser.Add("Please install this driver:\n");
                _errorsToUser.Add("https://www.hidglobal.com/drivers/29765\n");
            }
        }

        /// <summary>
        /// IsRA is set before the driver check, so the flag becomes true whenever this reader is
        /// present, whether or not its driver is correct. Nothing in this class sets it back to
        /// false. The reader description line is printed in both branches.
        /// </summary>
        private void Hid_Omnikey_5122(string driverProviderName, string driverVersion, string driverDate)
        {
            CentralData.CentralData.DiagnosticsData.IsRA = true;

            _outputControl.AddText("NHS Supported Card Reader\n");

            if (driverProviderName == "HID Global" && driverVersion == "2.3.4.121" && driverDate == "04/08/2021")
            {
                _outputControl.AddText("HID Omnikey 5122 contact reader inside DOH V2 smartcard printer.\n");
                _outputControl.AddText("Correct driver is installed\n");
            }
            else
            {
                _outputControl.AddText("HID Omnikey 5122 contact reader inside DOH V2 smartcard printer.\n");
                _outputControl.AddText("Correct driver is NOT installed\n");
                _outputControl.AddText("Please install this driver:\n");
                _outputControl.AddText("https://www.hidglobal.com/drivers/39910\n");
                _errorsToUser.Add("HID Omnikey 5122 card reader inside DOH V2 smartcard printer.  Incorrect driver installed.\n");
                _errorsToUser.Add("Please install this driver:\n");
                _errorsToUser.Add("https://www.hidglobal.com/drivers/39910\n");
            }
        }

        /// <summary>
        /// This differs from Hid_Omnikey_5122 only in wording. It sets the same IsRA flag and
        /// expects the same provider, version and date.
        /// </summary>
        private void Hid_Omnikey_5122CL(string driverProviderName, string driverVersion, string driverDate)
        {
            CentralData.CentralData.DiagnosticsData.IsRA = true;

            _outputControl.AddText("NHS Supported Card Reader\n");
            if (driverProviderName == "HID Global" && driverVersion == "2.3.4.121" && driverDate == "04/08/2021")
            {
                _outputControl.AddText("HID Omnikey 5122CL contactless reader inside DOH V2 smartcard printer.\n");
                _outputControl.AddText("Correct driver is installed\n");
            }
            else
            {
                _outputControl.AddText("HID Omnikey 5122CL contactless reader inside DOH V2 smartcard printer.\n");
                _outputControl.AddText("Correct driver is NOT installed\n");
                _outputControl.AddText("Please install this driver:\n");
                _outputControl.AddText("https://www.hidglobal.com/drivers/39910\n");
                _errorsToUser.Add("HID Omnikey 5122CL card reader inside DOH V2 smartcard printer, incorrect driver installed.\n");
                _errorsToUser.Add("Please install this driver:\n");
                _errorsToUser.Add("https://www.hidglobal.com/drivers/39910\n");
            }
        }

        /// <summary>
        /// No comparison happens here: a PID_5121 match sets IsRA and prints an explanation, and
        /// nothing is added to the error list whatever the provider, version or date.
        /// </summary>
        private void MicrosoftDriver(string driverProviderName, string driverVersion, string driverDate)
        {
            CentralData.CentralData.DiagnosticsData.IsRA = true;
            _outputControl.AddText("This is the default Microsoft smartcard reader driver built into Windows\n");
            _outputControl.AddText("This is the correct driver for:\n");
            _outputControl.AddText("The HID Omnikey 5121 reader in a DOH V2 printer\n");
            _outputControl.AddText("The HID Omnikey 5121 reader in a Magicard V2 printer\n");
        }

        /// <summary>
        /// This reader is reached through manufacturer and device name rather than hardware id. The
        /// method sets IsRA, then requires exact matches of provider, version and date text, as the
        /// other exact checkers do.
        /// </summary>
        private void DOH300_Elatec(string driverProviderName, string driverVersion, string driverDate)
        {
            CentralData.CentralData.DiagnosticsData.IsRA = true;

            _outputControl.AddText("NHS Supported Card Reader\n");
            if (driverProviderName == "Elatec" && driverVersion == "5.3.0.31" && driverDate == "08/03/2020")
            {
                _outputControl.AddText("Elatec reader inside DOH 300 smartcard printer.\n");
                _outputControl.AddText("Correct driver is installed\n");
            }
            else
            {
                _outputControl.AddText("Elatec reader inside DOH 300 smartcard printer.\n");
                _outputControl.AddText("Correct driver is NOT installed\n");
                _outputControl.AddText("Please install this driver:\n");
                _outputControl.AddText("https://catalog.s.download.windowsupdate.com/c/msdownload/update/driver/drvs/2020/09/7d498ffe-dd85-42dd-83a5-594d24ad93b8_a8dad023403a22fcf34be1517f70c8ee601c9330.cab\n");
                _errorsToUser.Add("Elatec reader inside DOH 300 smartcard printer, incorrect driver installed.\n");
                _errorsToUser.Add("Please install this driver:\n");
                _errorsToUser.Add("https://catalog.s.download.windowsupdate.com/c/msdownload/update/driver/drvs/2020/09/7d498ffe-dd85-42dd-83a5-594d24ad93b8_a8dad023403a22fcf34be1517f70c8ee601c9330.cab\n");
            }
        }


    }
}
