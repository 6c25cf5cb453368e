// The S10 CIV processor plug-in's host, as the smart-card API is: sets the plug-in up with the CIV
// library's path, gets its processor, runs the operations named on the command line against the
// named reader, printing each return code and result, and tears the plug-in down.
//
// S10CIVProcessorHost <CIV library> <reader> <operation>...
//   serial | context | verify-user=PIN | verify-admin=PIN | change-user=OLD,NEW | change-admin=OLD,NEW
//   unblock-user=ADMINPIN,NEWPIN | certificates | certificate=SLOT | import=PIN,SLOT,PEMFILE | validate
//   discovery | pin-policy=HEX | delete=PIN,SLOT | delete-all=PIN | move=PIN,FROM,TO | csr=PIN,SLOT,NAME
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using HSPIVAPIWrapper;
using HSPIVCIVUtils;
using HSS10CIVProcessor;

static class Program
{
    /// <summary>
    /// Returns 2 when there are too few arguments and 1 when the plug-in yields no CIV processor.
    /// Otherwise it returns 0, whatever return codes the operations printed.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.WriteLine("S10CIVProcessorHost <CIV library> <reader> <operation>...");
            return 2;
        }
        // The setup result and flags are only printed; the operations run whatever they are.
        var setup = PluginHandler.SetupProcessor(new Dictionary<string, string> { { "PIVCIVLibraryPath", args[0] } }, out var flags);
        Console.WriteLine($"SetupProcessor: {setup} ({flags})");
        // The "as" cast gives null when the instance is not an ICIVAPISmartCardProcessor, which
        // the check below turns into exit code 1.
        var processor = PluginHandler.GetProcessorInstance(null, null) as ICIVAPISmartCardProcessor;
        if (processor == null)
            return 1;
        var reader = args[1];
        foreach (var operation in args.Skip(2))
        {
            var name = operation.Split('=')[0];
            // For "change-user=1234,5678" the name is "change-user" and the values are
            // ["1234","5678"]. For "serial", which has no '=', the values are empty. Text after
            // the first '=' is split only on commas, so "csr=1234,9a,CN=A,O=B" gives values[2] =
            // "CN=A".
            var values = operation.Contains('=') ? operation.Substring(name.Length + 1).Split(',') : new string[0];
            Console.WriteLine($"{name}: {Run(processor, reader, name, values)}");
        }
        Console.WriteLine($"TearDownProcessor: {PluginHandler.TearDownProcessor()}");
        return 0;
    }

    /// <summary>
    /// PINs are sent as their ASCII bytes, with no padding added here.
    /// </summary>
    static byte[] Pin(string pin) => Encoding.ASCII.GetBytes(pin);

    /// <summary>
    /// Slots are written in hex: "9a" becomes 0x9A. A value over ff throws OverflowException and a
    /// non-hex value throws FormatException; neither is caught in Run or Main.
    /// </summary>
    static CIVKeyType Slot(string slot) => (CIVKeyType)Convert.ToByte(slot, 16);

    /// <summary>
    /// Maps an operation name to one processor call and returns the return code followed by any
    /// output. If an operation gets fewer comma-separated values than it indexes, it throws
    /// IndexOutOfRangeException instead of returning a message.
    /// </summary>
    static string Run(ICIVAPISmartCardProcessor processor, string reader, string operation, string[] values)
    {
        PIVAPIReturnCode code;
        switch (operation)
        {
            case "serial":
                code = processor.GetCardSerialNumber(reader, out string serial);
                return $"{code} {serial}";
            case "context":
                code = processor.GetCardContext(reader, out byte[] context);
                // The context is printed as hyphen-separated hex such as "3F-00-A1"; a null
                // context prints only the code.
                return $"{code} {(context == null ? "" : BitConverter.ToString(context))}";
            case "verify-user":
            case "verify-admin":
                // The out variables remaining and max are declared in the first branch and reused
                // in the second, so one return line serves both PIN kinds.
                code = operation == "verify-user"
                    ? processor.VerifyUserPin(reader, Pin(values[0]), out int remaining, out int max)
                    : processor.VerifyAdminPin(reader, Pin(values[0]), out remaining, out max);
                return $"{code} {remaining} of {max} tries left";
            case "change-user":
                return processor.ChangeUserPin(reader, Pin(values[0]), Pin(values[1])).ToString();
            case "change-admin":
                return processor.ChangeAdminPin(reader, Pin(values[0]), Pin(values[1])).ToString();
            case "unblock-user":
                return processor.UnblockUserPin(reader, Pin(values[0]), Pin(values[1])).ToString();
            case "certificates":
                code = processor.GetAllX509Certificates(reader, out Dictionary<string, System.Security.Cryptography.X509Certificates.X509Certificate2> certificates);
                // A null dictionary is treated as empty, and each entry prints as its key and
                // subject, joined by "; ".
                return $"{code} {string.Join("; ", (certificates ?? new Dictionary<string, System.Security.Cryptography.X509Certificates.X509Certificate2>()).Select(c => c.Key + " " + c.Value.Subject))}";
            case "certificate":
                code = processor.GetX509Certificate(reader, Slot(values[0]), out System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
                return $"{code} {certificate?.Subject}";
            case "import":
                return processor.ImportX509Certificate(reader, Pin(values[0]), Slot(values[1]), CertFormat.PEM, File.ReadAllText(values[2])).ToString();
            case "validate":
                code = processor.ValidateCardContent(reader, out HSSCProc.PIVCardContentValidity validity);
                return $"{code} {validity}";
            case "discovery":
                code = processor.GetDiscoveryObject(reader, out PIVDiscoveryObject discovery);
                // Prints the PIN usage policy as four hex digits; when discovery is null the
                // nullable value formats as empty.
                return $"{code} PIN usage policy {discovery?.PinUsagePolicy:X4}";
            case "pin-policy":
                // The policy is parsed as 16-bit hex, so "4010" becomes 0x4010.
                return processor.SetDiscoveryObjectPinPolicy(reader, Convert.ToUInt16(values[0], 16)).ToString();
            case "delete":
                return processor.DeleteKeyAndAssociatedContent(reader, Pin(values[0]), Slot(values[1])).ToString();
            case "delete-all":
                return processor.DeleteAllCardContent(reader, Pin(values[0])).ToString();
            case "move":
                return processor.MoveKeyAndAssociatedContent(reader, Pin(values[0]), Slot(values[1]), Slot(values[2])).ToString();
            case "csr":
                // The key pair is always RSA 2048, and the third value is passed as the subject
                // name unchanged.
                code = processor.GenerateKeyPairAndCSR(reader, Pin(values[0]), Slot(values[1]), AlgoId.RSA2048, values[2], out byte[] csr);
                // The CSR bytes are wrapped as PEM: base64 broken into 76-character lines between
                // the BEGIN and END CERTIFICATE REQUEST markers.
                return $"{code} {(csr == null ? "" : "-----BEGIN CERTIFICATE REQUEST-----\n" + Convert.ToBase64String(csr, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE REQUEST-----")}";
            default:
                // An unknown name is printed as such, and Main goes on to the next operation.
                return "unknown operation";
        }
    }
}
