/*
 * Each test starts the program from a fresh state: the registry seed is in place,
 * SimulatedReaders.Use sets up the readers before RunningProgram starts, and disposing the program
 * then the test object tears both down. The tests drive the window through ProgramDriver. Its
 * clicks are only posted to the UI thread and return at once, so each action that changes the
 * screen is followed by a Wait.Until on a visible result before anything is asserted. Some tests
 * rewrite the simulated readers while the program runs, then move between tabs to get the screen
 * to show the change.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CardUtility.Tests
{
    /// <summary>
    /// The program's screens, worked as a user would, with the README's simulated readers and the
    /// latest OT middleware and NHS Credential Management in the registry.
    /// </summary>
    public class ScreenTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// seed, which Dispose removes again.
        /// </summary>
        private readonly RegistrySeed _registry = new RegistrySeed()
            .Software("{ot-tests}", "Oberthur Middleware", "5.1.0.296")
            .Software("{cm-tests}", "NHS Credential Management", "3.2.1");

        public void Dispose() => _registry.Dispose();

        /// <summary>
        /// Opens the card of reader row 0 on the card tab. The first wait expects that card's four
        /// detail rows, and the second expects its two applets, COMPATIBILITY and AGILE.
        /// </summary>
        private static void OpenCardOfFirstReader(ProgramDriver ui)
        {
            ui.SelectTab("tab_CardReaderManagement");
            ui.ClickCell("ctrl_CardReaderList/dgv_CardReaders", 0, 0);
            // The link is clicked only after the details have loaded, so the card tab opens for
            // the reader that was just chosen.
            Wait.Until(() => ui.Rows("ctrl_CardReaderDetails/dgv_CardDetails").Length == 4, "the card's details show");
            ui.ClickLink("lnk_ManageCard");
            Wait.Until(() => ui.Rows("ctrl_CardDetails/dgv_Applets").Length == 2, "the card's applets show");
        }

        [Fact]
        public void Start_OpensTheMainWindowWithTheMiddlewarePanelFilled()
        {
            // The readers have to be in place before RunningProgram starts, because start-up ends
            // only once the reader list has been filled.
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var middleware = program.Ui.Rows("dgv_InstalledMiddleware");
                // Each row comes back as its cells converted to text, with the label in column 0
                // and the status in column 1.
                Assert.Contains(middleware, row => row[0] == "Oberthur middleware:" && row[1] == "Installed (latest)");
                Assert.Contains(middleware, row => row[0] == "Gemalto middleware:" && row[1] == "Not installed");
                // The latest OT middleware puts series 8 cards on the middleware processor.
                Assert.Contains(program.Ui.Rows("dgv_CardSeries"), row => row[0] == "Series 8 processor:" && row[1] == "Middleware");
                // Every row reads on the screen, and the panel ends above the tab captions.
                Assert.Empty(program.Ui.BlankCells("dgv_InstalledMiddleware"));
                // BlankCells lists every cell whose on-screen area has no pixel darker than
                // brightness 0.5, so an empty result means every row can be read.
                Assert.Empty(program.Ui.BlankCells("dgv_CardSeries"));
                // Both bounds come from one call, so they are measured at the same window position
                // even if the window moves.
                var panelAndTabs = program.Ui.ScreenBounds("ctrl_MiddlewareInfo", "tab_MainTabs");
                Assert.True(panelAndTabs[0].Bottom <= panelAndTabs[1].Top);
            }
        }

        [Fact]
        public void DiagnosticCheck_WritesTheWholeReportAndSummary_AndTheReportSavesToAFile()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                ui.Click("btn_DiagnosticCheck");
                // The check gets 120 seconds. The button must also be enabled again, so the wait
                // covers the end of the run and not just the last line of text.
                Wait.Until(() => ui.Text("rtb_DiagnosticOutput").Contains("Diagnostic Check Complete") && ui.IsEnabled("btn_DiagnosticCheck"), "the check is complete", 120);

                var report = ui.Text("rtb_DiagnosticOutput");
                foreach (var section in new[] { "Log Started", "Operating System Details", "Session Type Details", "Series 8 Middleware Details",
                    "Browser Details", "Installed Software", "Running Software", "NHS IA Registry Information", "OT Calais Registry Information",
                    "Smartcard Readers Accepted by the NHS Smartcard API", "All Smartcard Readers and associated drivers", "RA Checks", "Network Checks" })
                {
                    Assert.Contains(section, report);
                }
                Assert.Contains("SR8 Middleware version: 5.1.0.296", report);
                Assert.Contains("NHS Credential Management is installed.", report);
                // The newline after the name makes sure the line holds exactly that reader's name.
                Assert.Contains("Simulated Reader 1\n", report);
                Assert.Contains("Things to check:\nGemalto Middleware is NOT installed", report);
                Assert.Contains("Verify:", ui.Text("rtb_DiagnosticUserUpdates"));

                var file = Path.Combine(Path.GetTempPath(), "cardutility-report.txt");
                // The old file is deleted first, so the read below can only pass on a file written
                // by this save.
                File.Delete(file);
                // SaveReport calls the dialog's FileOk handler directly through reflection,
                // without showing the dialog. It runs through Invoke, so the file is written by
                // the time it returns.
                ui.SaveReport(file);
                // Mono's text box writes its lines as wrapped on screen, so the words are compared.
                Assert.Equal(Regex.Replace(report, @"\s", ""), Regex.Replace(File.ReadAllText(file), @"\s", ""));
            }
        }

        [Fact]
        public void ReaderList_ShowsTheReaders_AndAClickShowsTheReadersAndCardsDetails()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                ui.SelectTab("tab_CardReaderManagement");
                // There are three simulated readers, rows 0 to 2, listed in this order.
                Assert.Equal(new[] { "Simulated Reader 0", "Simulated Reader 1", "Simulated Reader 2" }, ui.Rows("ctrl_CardReaderList/dgv_CardReaders").Select(r => r[0]));

                // Row 1 is Simulated Reader 1, whose card is the Series 10 one asserted below.
                ui.ClickCell("ctrl_CardReaderList/dgv_CardReaders", 1, 0);
                Wait.Until(() => ui.Rows("ctrl_CardReaderDetails/dgv_CardDetails").Length == 4, "the card's details show");
                Assert.Equal(new[] { "Simulated Reader 1", "DualInterface", @"USB\VID_076B&PID_5320\SIM1", "Smart card present" },
                    ui.Rows("dgv_CardReaderBasicInformation").Select(r => r[1]));
                Assert.Equal(new[] { "Simulated Card Maker", "Series 10", "1000000000000001", "3B D8 97 FF 81 B1 FE 45 1F 87 80 31 C1 54 60 24 32 00 F1" },
                    ui.Rows("ctrl_CardReaderDetails/dgv_CardDetails").Select(r => r[1]));
                Assert.Contains("Device Instance Id: USB\\VID_076B&PID_5320\\SIM1", ui.Text("rtb_AdvancedReaderInformation"));
            }
        }

        [Fact]
        public void ManageSmartcard_OpensTheCardTabWithTheCardsDetailsAndApplets()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                OpenCardOfFirstReader(ui);
                Assert.Equal("tab_CardManagement", ui.SelectedTab());
                // Reader 0 holds a series 8 card, which is confirmed at the end of this test.
                Assert.Contains(ui.Rows("ctrl_CardDetails/dgv_CardDetails"), row => row[0] == "Serial Number:" && row[1] == "0800000000000001");
                Assert.Empty(ui.BlankCells("ctrl_CardDetails/dgv_CardDetails"));
                Assert.Equal(new[] { "COMPATIBILITY", "AGILE" }, ui.Rows("dgv_Applets").Select(r => r[0]));

                ui.ClickLink("lnk_AdvancedCardInfo");
                Wait.Until(() => ui.IsVisible("ctrl_CardAdvancedInfo"), "the advanced card information shows");
                Assert.Contains("Card Series: 8", ui.Text("rtb_CardAdvancedInfo"));
            }
        }

        [Fact]
        public void Applet_ListsItsKeyContainers_OrSaysItIsBlank()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                OpenCardOfFirstReader(ui);

                ui.ClickCell("dgv_Applets", 0, 0);
                // The wait is on the header text and not the row count, because the header alone
                // tells a listed applet apart from a blank one.
                Wait.Until(() => ui.Header("dgv_KeyContainers", "KeyContainerName") == "Available Key Containers", "the key containers are listed");
                Assert.True(ui.IsVisible("ctrl_KeyContainerList"));
                Assert.Equal("COMPATIBILITY", ui.Text("lbl_ActiveApplet"));
                // Column 1 of the key container grid holds the container's name.
                Assert.Equal(new[] { "auth20240105093000" }, ui.Rows("dgv_KeyContainers").Select(r => r[1]));

                ui.ClickCell("dgv_Applets", 1, 0);
                // The AGILE applet on this card is blank. The header changes to say so and the
                // grid is left empty.
                Wait.Until(() => ui.Header("dgv_KeyContainers", "KeyContainerName") == "Blank applet", "the blank applet is told");
                Assert.Empty(ui.Rows("dgv_KeyContainers"));
            }
        }

        [Fact]
        public void KeyContainer_ShowsItsCertificate_AndBackReturnsToTheList()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                OpenCardOfFirstReader(ui);
                ui.ClickCell("dgv_Applets", 0, 0);
                Wait.Until(() => ui.Rows("dgv_KeyContainers").Length == 1, "the key containers are listed");

                // Column 1 is the name cell, and clicking it opens the certificate details in
                // place of the list.
                ui.ClickCell("dgv_KeyContainers", 0, 1);
                Wait.Until(() => ui.Text("rtb_PEM") != string.Empty, "the certificate shows");
                Assert.False(ui.IsVisible("ctrl_KeyContainerList"));
                Assert.Equal("auth20240105093000", ui.Text("lbl_KeyContainerName"));
                Assert.Contains(ui.Rows("dgv_Summary"), row => row[0] == "Subject" && row[1].Contains("CN=555000000001"));
                Assert.StartsWith("-----BEGIN CERTIFICATE-----", ui.Text("rtb_PEM"));
                Assert.Contains("Sequence", ui.Text("rtb_ASN1"));
                // This passes only if the column is at least as wide as the measured text of each
                // of its cells in the grid's default font.
                Assert.True(ui.IsWideEnoughForItsCells("dgv_Summary", "CertDataName"));
                var panelAndBack = ui.ScreenBounds("pnl_CertInfo", "lnk_Back");
                // The Back link has to lie wholly inside the certificate panel.
                Assert.True(panelAndBack[0].Contains(panelAndBack[1]));

                ui.ClickLink("lnk_Back");
                Wait.Until(() => ui.IsVisible("ctrl_KeyContainerList"), "the key container list is back");
                Assert.False(ui.IsVisible("ctrl_CertificateDetails"));
            }
        }

        [Fact]
        public void DocumentationAboutAndClose_Work()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                ui.SelectTab("tab_Documentation");
                // SelectTab only posts the change to the UI thread, so the test waits for the
                // change before reading the documentation.
                Wait.Until(() => ui.SelectedTab() == "tab_Documentation", "the documentation tab is open");
                Assert.Contains("Diagnostic Check", ui.Text("rtb_Documentation"));

                // The menu item's OnClick is raised directly, so the menu never has to open.
                ui.ClickMenu("helpToolStripMenuItem", "aboutToolStripMenuItem");
                Wait.Until(() => ui.OpenForms().Contains("About"), "the About box is open");
                Assert.StartsWith("Version ", ui.FormText("About", "lbl_Version"));
                ui.ClickOnForm("About", "btn_Close");
                // The close waits for every click to have returned, including the menu click that
                // opened the About box. That click returns only after the dialog's loop ends, and
                // under Mono a quit posted before then would be lost.
                Wait.Until(() => !ui.OpenForms().Contains("About") && ui.ClicksHaveReturned(), "the About box is closed");

                ui.ClickMenu("fileToolStripMenuItem", "closeToolStripMenuItem");
                // The program has ended on its own, so RunningProgram.Dispose skips sending Exit.
                Wait.Until(() => program.HasEnded, "the program has ended");
            }
        }

        [Fact]
        public void ReaderList_WithNoReadersLeft_SaysSoAndClearsTheReaderDetails()
        {
            var readersFile = SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                ui.SelectTab("tab_CardReaderManagement");
                ui.ClickCell("ctrl_CardReaderList/dgv_CardReaders", 0, 0);
                Wait.Until(() => ui.Rows("dgv_CardReaderBasicInformation").Length == 4, "the reader's details show");

                // The readers file is rewritten with no readers while the program is still
                // running.
                SimulatedReaders.Write(readersFile, "{ \"readers\": [] }");
                ui.SelectTab("tab_Documentation");
                // Leaving the reader tab and opening it again is what gets the list read again in
                // this test.
                ui.SelectTab("tab_CardReaderManagement");
                Wait.Until(() => ui.Header("ctrl_CardReaderList/dgv_CardReaders", "ReaderName") == "No card readers found", "no reader is told");
                Assert.Empty(ui.Rows("ctrl_CardReaderList/dgv_CardReaders"));
                Assert.Empty(ui.Rows("dgv_CardReaderBasicInformation"));
                // The active reader's device id comes back as an empty string, not null.
                Assert.Empty(ui.ActiveReaderDeviceId());
            }
        }

        [Fact]
        public void CardTab_ForAnotherReadersCard_DropsThePanelsOfTheCardBefore()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                OpenCardOfFirstReader(ui);
                ui.ClickCell("dgv_Applets", 0, 0);
                // A key container list is opened for the first card, so the test can check below
                // that it is dropped.
                Wait.Until(() => ui.Rows("dgv_KeyContainers").Length == 1, "the key containers are listed");

                ui.SelectTab("tab_CardReaderManagement");
                // The row click and the link click are posted to the UI thread in this order, one
                // after the other, with no wait between them.
                ui.ClickCell("ctrl_CardReaderList/dgv_CardReaders", 1, 0);
                ui.ClickLink("lnk_ManageCard");
                // Reader 1's card has a single applet, so a count of 1 means the second card has
                // loaded.
                Wait.Until(() => ui.Rows("dgv_Applets").Length == 1, "the second card's applets show");
                Assert.Contains(ui.Rows("ctrl_CardDetails/dgv_CardDetails"), row => row[0] == "Serial Number:" && row[1] == "1000000000000001");
                Assert.False(ui.IsVisible("ctrl_KeyContainerList"));
            }
        }

        [Fact]
        public void ReaderTab_OpenedAgainAfterTheCardIsTakenOut_ShowsTheReaderWithoutIt()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                OpenCardOfFirstReader(ui);

                // The "card" entry is removed from reader 0 in the simulated readers while its
                // card is still open on the card tab.
                SimulatedReaders.Use(readers => ((JObject)SimulatedReaders.Reader(readers, 0)).Remove("card"));
                ui.SelectTab("tab_CardReaderManagement");
                // Row 3, column 1 holds the reader's card status.
                Wait.Until(() => ui.Rows("dgv_CardReaderBasicInformation")[3][1] == "No smart card present", "the reader shows no card");
                Assert.Equal("Simulated Reader 0", ui.Rows("dgv_CardReaderBasicInformation")[0][1]);
                Assert.Empty(ui.Rows("ctrl_CardReaderDetails/dgv_CardDetails"));
            }
        }

        [Fact]
        public void ReaderWithoutACard_ShowsNoCard_AndTheCardTabStaysEmpty()
        {
            SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                ui.SelectTab("tab_CardReaderManagement");
                // Row 2 is Simulated Reader 2, which has no card.
                ui.ClickCell("ctrl_CardReaderList/dgv_CardReaders", 2, 0);
                Wait.Until(() => ui.Rows("dgv_CardReaderBasicInformation").Length == 4, "the reader's details show");
                Assert.Equal("No smart card present", ui.Rows("dgv_CardReaderBasicInformation")[3][1]);
                Assert.Empty(ui.Rows("ctrl_CardReaderDetails/dgv_CardDetails"));

                ui.ClickLink("lnk_ManageCard");
                Wait.Until(() => ui.SelectedTab() == "tab_CardManagement", "the card tab is open");
                Assert.Empty(ui.Rows("ctrl_CardDetails/dgv_CardDetails"));
                Assert.Empty(ui.Rows("dgv_Applets"));
                // With no card, the advanced card information link is hidden.
                Assert.False(ui.IsVisible("lnk_AdvancedCardInfo"));
            }
        }

        [Fact]
        public void AppletSwitch_ThatFails_ShowsTheErrorAndListsNoKeyContainers()
        {
            var readersFile = SimulatedReaders.Use();
            using (var program = new RunningProgram())
            {
                var ui = program.Ui;
                OpenCardOfFirstReader(ui);

                // The card is taken out of the reader before its applet is chosen.
                SimulatedReaders.Use(readers => ((JObject)SimulatedReaders.Reader(readers, 0)).Remove("card"));
                // Row 1 is the AGILE applet. Its card was removed just above, so choosing it
                // fails.
                ui.ClickCell("dgv_Applets", 1, 0);
                // The error text is shown in the progress panel.
                Wait.Until(() => ui.IsVisible("ctrl_Progress"), "the error shows");
                Assert.Equal("Failed to select the AGILE applet.  See logs for details.", ui.Text("lbl_Error"));
                Assert.False(ui.IsVisible("ctrl_KeyContainerList"));
                // After the failure, the applet grid and the diagnostic tab are left enabled, so
                // the user can go on.
                Assert.True(ui.IsEnabled("dgv_Applets"));
                Assert.True(ui.IsEnabled("tab_DiagnosticCheck"));
            }
        }
    }
}
