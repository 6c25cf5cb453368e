/*
 * Shared UI helpers. Logging setup routes all NLog output to a rich text box on the main form. Two
 * checks test whether PIN strings fall within accepted lengths. A date helper converts compact
 * install dates into a day-month-year display form for the installed-software report, logging
 * through this class's logger when a date can't be parsed.
 */
using NLog;
using NLog.Config;
using NLog.Targets.Wrappers;
using NLog.Windows.Forms;
using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace CardUtility.UI
{
    public class Utility
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static void SetupLogging()
        {
            // The target writes into an existing control named rtb_Logging on the form named
            // MainForm, rather than opening a window of its own.
            var richTextBoxTarget = new RichTextBoxTarget
            {
                Name = "RichTextBox",
                Layout = "${longdate} ${level:uppercase=true} ${logger} ${message}",
                ControlName = "rtb_Logging",
                FormName = "MainForm",
                AutoScroll = false,
                MaxLines = 10000,
                UseDefaultRowColoringRules = false,
                RowColoringRules =
                {
                    new RichTextBoxRowColoringRule("level == LogLevel.Trace", "DarkGray", "Control", FontStyle.Regular),
                },
                AllowAccessoryFormCreation = false,
            };
            // Together with the Trace rule in the initializer, this gives one colouring rule for
            // each level from Trace to Fatal.
            richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Debug", "Black", "White"));

            richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Info", "Black", "White"));

            richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Warn", "Red", "White"));

            richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Error", "Red", "White", FontStyle.Bold));

            richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Fatal", "Yellow", "DarkRed", FontStyle.Bold));

            // The async wrapper queues log events, so writing to the rich text box does not run on
            // the caller's thread.
            var wrapper = new AsyncTargetWrapper
            {
                Name = "AsyncRichTextBox",
                WrappedTarget = richTextBoxTarget
            };


            // Makes the wrapper the logging target for every level from Trace up, so no level is
            // filtered out.
            SimpleConfigurator.ConfigureForTargetLogging(wrapper, LogLevel.Trace);
        }

        public static bool IsValidNewStylePin(string str)
        {
            // New-style PINs are 6 to 8 digits: "123456" passes, "12345" fails on length, and
            // "12a456" fails on the digit check below.
            if (str.Length < 6 || str.Length > 8)
            {
                return false;
            }

            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        public static bool IsValidOldStylePin(string str)
        {
            // Old-style PINs only need 4 to 8 characters of any kind, so "12ab" passes here even
            // though it would fail the new-style check.
            if (str.Length < 4 || str.Length > 8)
            {
                return false;
            }

            return true;
        }

        public static string FormatInstallDate(string date)
        {
            // Starts as the raw input, so a parse failure returns the original text unchanged.
            var formattedDate = date;
            try
            {
                // Expects exactly eight digits as year, month and day, and rewrites them as
                // day-month-year with dashes; any other input throws and is caught below.
                formattedDate = DateTime
                    .ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture)
                    .ToString("dd-MM-yyyy");
            }
            catch (Exception)
            {
                // The failure is logged as an error but not rethrown, so the report still shows
                // the unformatted value.
                Logger.Error("Couldn't format date correctly " + date);
            }

            return formattedDate;
        }
    }
}
