/*
 * Drives the S10 CIV processor through ICIVAPISmartCardProcessor against Simulated Reader 1, whose
 * card each test rewrites through the Card helper. The constructor tears down any processor an
 * earlier test left in PluginHandler's static state, sets one up with SmartCardApi.dll from the
 * test output folder and keeps the instance; Dispose tears it down again. The PIN helpers turn
 * strings into ASCII bytes and return each call's code together with the retries left and their
 * maximum. This lets the tests follow the card's retry counters one step at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using HSPIVAPIWrapper;
using HSPIVCIVUtils;
using HSS10CIVProcessor;
using HSSCProc;
using HSSmartCardProcessor;
using HSUtils;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Pkcs;
using Xunit;

namespace CardUtility.Tests
{
    /// <summary>
    /// The S10 CIV processor plug-in, set up through its PluginHandler as its host does, against the
    /// README's simulated Series 10 CIV card. Each test takes a card of its own (by serial number),
    /// since a card keeps its state for the process.
    /// </summary>
    public class PluginTests : IDisposable
    {
        private const string Reader = "Simulated Reader 1";
        private const string ContactlessAtr = "3B 88 80 01 80 31 C1 54 60 24 32 00 5B";
        /// <summary>
        /// The library path passed as PIVCIVLibraryPath; a path to a file that does not exist makes
        /// setup answer NotFound.
        /// </summary>
        private static readonly string Library = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmartCardApi.dll");
        private readonly ICIVAPISmartCardProcessor _processor;

        public PluginTests()
        {
            PluginHandler.TearDownProcessor();
            Assert.Equal(CommonReturnCode.OK, PluginHandler.SetupProcessor(new Dictionary<string, string> { { "PIVCIVLibraryPath", Library } }, out _));
            _processor = (ICIVAPISmartCardProcessor)PluginHandler.GetProcessorInstance(null, null);
        }

        public void Dispose() => PluginHandler.TearDownProcessor();

        /// <summary>
        /// The serial is set before change runs, so change can still alter any other field of the
        /// card.
        /// </summary>
        private static void Card(string serial, Action<JToken> change = null) => SimulatedReaders.Use(readers =>
        {
            var card = SimulatedReaders.Reader(readers, 1)["card"];
            card["serial"] = serial;
            change?.Invoke(card);
        });

        /// <summary>
        /// A null PIN stays null rather than becoming an empty array, so the null case reaches the
        /// processor as null.
        /// </summary>
        private static byte[] Pin(string pin) => pin == null ? null : Encoding.ASCII.GetBytes(pin);

        /// <summary>
        /// Packs the code, the retries left and the maximum into one tuple, so a whole result is
        /// compared in one assert.
        /// </summary>
        private (PIVAPIReturnCode, int, int) VerifyUser(string pin) => (_processor.VerifyUserPin(Reader, Pin(pin), out int remaining, out int max), remaining, max);

        private (PIVAPIReturnCode, int, int) VerifyAdmin(string pin) => (_processor.VerifyAdminPin(Reader, Pin(pin), out int remaining, out int max), remaining, max);

        /// <summary>
        /// A failed read leaves certificates null and gives an empty array; the keys are sorted so
        /// that the compared order is fixed.
        /// </summary>
        private string[] Slots()
        {
            _processor.GetAllX509Certificates(Reader, out Dictionary<string, X509Certificate2> certificates);
            return certificates?.Keys.OrderBy(k => k).ToArray() ?? new string[0];
        }

        [Fact]
        public void Setup_FailsWithoutALibrary_AndASecondSetupKeepsTheInstance()
        {
            // Null arguments, a blank path and a missing PIVCIVLibraryPath entry each give
            // EXCEPTION.
            PluginHandler.TearDownProcessor();
            Assert.Equal(CommonReturnCode.EXCEPTION, PluginHandler.SetupProcessor(null, out _));
            Assert.Equal(CommonReturnCode.EXCEPTION, PluginHandler.SetupProcessor(new Dictionary<string, string> { { "PIVCIVLibraryPath", " " } }, out _));
            Assert.Equal(CommonReturnCode.EXCEPTION, PluginHandler.SetupProcessor(new Dictionary<string, string>(), out _));
            // A missing file gives NotFound, no flags and no instance.
            Assert.Equal(CommonReturnCode.NotFound, PluginHandler.SetupProcessor(new Dictionary<string, string> { { "PIVCIVLibraryPath", Library + ".missing" } }, out var failedFlags));
            Assert.Equal((SCardProcessorPluginFlags)0, failedFlags);
            Assert.Null(PluginHandler.GetProcessorInstance(null, null));

            var arguments = new Dictionary<string, string> { { "PIVCIVLibraryPath", Library } };
            // The first good setup reports the M-of-N thread-safe instances flag and yields an
            // S10CIVSmartCardProcessor.
            Assert.Equal(CommonReturnCode.OK, PluginHandler.SetupProcessor(arguments, out var flags));
            Assert.Equal(SCardProcessorPluginFlags.SCARD_PROCESSOR_PLUGIN_M_OF_N_THREAD_SAFE_INSTANCES, flags);
            var instance = PluginHandler.GetProcessorInstance(null, null);
            Assert.IsType<S10CIVSmartCardProcessor>(instance);
            // A second setup still succeeds but reports no flags and keeps the same instance.
            Assert.Equal(CommonReturnCode.OK, PluginHandler.SetupProcessor(arguments, out var secondFlags));
            Assert.Equal((SCardProcessorPluginFlags)0, secondFlags);
            Assert.Same(instance, PluginHandler.GetProcessorInstance(null, null));

            // After tear-down no instance is given, and releasing the old one answers
            // ERR_UNSUPPORTED.
            Assert.Equal(CommonReturnCode.OK, PluginHandler.TearDownProcessor());
            Assert.Null(PluginHandler.GetProcessorInstance(null, null));
            Assert.Equal(CommonReturnCode.ERR_UNSUPPORTED, PluginHandler.ReleaseProcessorInstance(ref instance));
        }

        [Fact]
        public void CardIdentity_SerialIsTheChuidUuidAndBapNumber_ContextIsTheUid_AndAShortSerialFails()
        {
            Card("identity");

            // The serial is the CHUID UUID written as a dashed GUID, then a slash and the number
            // after it; the context is the card UID bytes.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.GetCardSerialNumber(Reader, out string serial));
            Assert.Equal("00112233-4455-6677-8899-AABBCCDDEEFF/ABC123", serial);
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.GetCardContext(Reader, out byte[] context));
            Assert.Equal(new byte[] { 0x04, 0xA1, 0xB2, 0xC3, 0xD4, 0xE5, 0xF6, 0x07 }, context);

            // A CHUID UUID of 15 bytes makes the serial one byte short of the 22 it needs.
            Card("short serial", card => card["civ"]["chuidUuid"] = "00112233445566778899AABBCCDDEE");
            // The length error gives a null serial, not a partial one.
            Assert.Equal(PIVAPIReturnCode.ErrorInvalidDataLength, _processor.GetCardSerialNumber(Reader, out serial));
            Assert.Null(serial);
        }

        [Fact]
        public void VerifyPins_GiveTheRetriesLeft_AndTellAWrongPinFromALockedOne()
        {
            // The admin maximum is raised to 10 so that the admin and user counters can be told
            // apart.
            Card("verify", card => card["civ"]["adminPinMaxRetries"] = 10);

            // The correct user PIN leaves 3 of 3.
            Assert.Equal((PIVAPIReturnCode.ErrorNoError, 3, 3), VerifyUser("123456"));
            // One wrong admin PIN leaves 2 of 10, so the admin counter started at 3 while its
            // maximum is 10.
            Assert.Equal((PIVAPIReturnCode.ErrorPinAuthenticationFailed, 2, 10), VerifyAdmin("11111111"));
            // Each wrong user PIN takes one retry, 2 then 1; at 0 the code becomes
            // ErrorPhysicalCardStatusChanged instead of a failed authentication.
            Assert.Equal((PIVAPIReturnCode.ErrorPinAuthenticationFailed, 2, 3), VerifyUser("111111"));
            Assert.Equal((PIVAPIReturnCode.ErrorPinAuthenticationFailed, 1, 3), VerifyUser("111111"));
            Assert.Equal((PIVAPIReturnCode.ErrorPhysicalCardStatusChanged, 0, 3), VerifyUser("111111"));
            // Once the PIN is locked, even the right PIN gives the locked code. The admin PIN
            // verified next goes back to 10 of 10, its maximum, not the 3 it started from.
            Assert.Equal((PIVAPIReturnCode.ErrorPhysicalCardStatusChanged, 0, 3), VerifyUser("123456"));
            // A PIN verified resets its counter.
            Assert.Equal((PIVAPIReturnCode.ErrorNoError, 10, 10), VerifyAdmin("12345678"));
        }

        [Fact]
        public void VerifyPin_OnTheContactlessInterface_CountsThreeTriesLessAndLocksAsBlocked()
        {
            // Sets the contactless ATR with 5 of 6 user retries; this interface reports 3 fewer,
            // so the card starts as 2 of 3.
            Card("contactless", card =>
            {
                card["atr"] = ContactlessAtr;
                card["civ"]["userPinRetries"] = 5;
                card["civ"]["userPinMaxRetries"] = 6;
            });

            // One wrong PIN takes the card to 4 of 6, read as 1 of 3; the next takes it to 3, read
            // as 0, which answers ErrorPinBlocked.
            Assert.Equal((PIVAPIReturnCode.ErrorPinAuthenticationFailed, 1, 3), VerifyUser("111111"));
            Assert.Equal((PIVAPIReturnCode.ErrorPinBlocked, 0, 3), VerifyUser("111111"));
        }

        [Fact]
        public void ChangeAndUnblockPins_TakeEffectOnTheCard()
        {
            Card("change");

            // After the change, the new user PIN verifies and the old one counts as a wrong PIN.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.ChangeUserPin(Reader, Pin("123456"), Pin("1234")));
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.ChangeAdminPin(Reader, Pin("12345678"), Pin("87654321")));
            Assert.Equal((PIVAPIReturnCode.ErrorNoError, 3, 3), VerifyUser("1234"));
            Assert.Equal((PIVAPIReturnCode.ErrorPinAuthenticationFailed, 2, 3), VerifyUser("123456"));

            // Unblocking with the new admin PIN sets a new user PIN that verifies with full
            // retries.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.UnblockUserPin(Reader, Pin("87654321"), Pin("24680")));
            Assert.Equal((PIVAPIReturnCode.ErrorNoError, 3, 3), VerifyUser("24680"));
        }

        [Fact]
        public void ChangeAndUnblock_TellAWrongPinFromALockedOne()
        {
            // Starting at 2 user retries, the first wrong change leaves 1 and fails
            // authentication; the second leaves 0 and gives the locked code.
            Card("change wrong", card => card["civ"]["userPinRetries"] = 2);
            Assert.Equal(PIVAPIReturnCode.ErrorPinAuthenticationFailed, _processor.ChangeUserPin(Reader, Pin("111111"), Pin("222222")));
            Assert.Equal(PIVAPIReturnCode.ErrorPhysicalCardStatusChanged, _processor.ChangeUserPin(Reader, Pin("111111"), Pin("222222")));
            // A wrong admin PIN for unblock fails authentication and does not free the user PIN,
            // which still reads 0 of 3.
            Assert.Equal(PIVAPIReturnCode.ErrorPinAuthenticationFailed, _processor.UnblockUserPin(Reader, Pin("11111111"), Pin("222222")));
            Assert.Equal((PIVAPIReturnCode.ErrorPhysicalCardStatusChanged, 0, 3), VerifyUser("123456"));

            // Locked on the contactless interface, a change tells it as blocked; an unblock as locked.
            Card("change contactless", card =>
            {
                // On the contactless interface, 4 card retries read as 1, so a single wrong PIN
                // locks either counter.
                card["atr"] = ContactlessAtr;
                card["civ"]["userPinRetries"] = 4;
                card["civ"]["adminPinRetries"] = 4;
            });
            // One wrong change takes the user counter to 3, read as 0, which a change reports as
            // ErrorPinBlocked.
            Assert.Equal(PIVAPIReturnCode.ErrorPinBlocked, _processor.ChangeUserPin(Reader, Pin("111111"), Pin("222222")));
            // One wrong admin PIN takes that counter to 3, read as 0, which an unblock reports as
            // ErrorPhysicalCardStatusChanged.
            Assert.Equal(PIVAPIReturnCode.ErrorPhysicalCardStatusChanged, _processor.UnblockUserPin(Reader, Pin("11111111"), Pin("222222")));
        }

        [Fact]
        public void PinChecks_RefuseMissingEmptyOrOverlongPins_AndPadShortOnes()
        {
            Card("pin checks");

            // Null, empty and nine-byte PINs are each tried as the old and as the new PIN, for
            // both change and unblock.
            foreach (var pin in new[] { null, "", "123456789" })
            {
                Assert.Equal(PIVAPIReturnCode.ErrorInvalidParameter, _processor.ChangeUserPin(Reader, Pin(pin), Pin("222222")));
                Assert.Equal(PIVAPIReturnCode.ErrorInvalidParameter, _processor.ChangeUserPin(Reader, Pin("123456"), Pin(pin)));
                Assert.Equal(PIVAPIReturnCode.ErrorInvalidParameter, _processor.UnblockUserPin(Reader, Pin(pin), Pin("222222")));
                Assert.Equal(PIVAPIReturnCode.ErrorInvalidParameter, _processor.UnblockUserPin(Reader, Pin("12345678"), Pin(pin)));
            }
            // None of them reached the card's retry counters.
            Assert.Equal((PIVAPIReturnCode.ErrorNoError, 3, 3), VerifyUser("123456"));

            // An eight-byte PIN needs no padding; a one-byte PIN is padded to eight with FF.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.ChangeUserPin(Reader, Pin("123456"), Pin("87654321")));
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.ChangeUserPin(Reader, Pin("87654321"), Pin("7")));
            Assert.Equal((PIVAPIReturnCode.ErrorNoError, 3, 3), VerifyUser("7"));
        }

        [Fact]
        public void Certificates_AllSlotsInBothForms_OneSlot_Import_AndContentValidity()
        {
            Card("certificates");

            // In raw form, the slot names map to DER bytes, and slot 9A holds the example
            // auth.pem.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.GetAllX509Certificates(Reader, out Dictionary<string, byte[]> raw));
            Assert.Equal(new[] { "9A", "9C" }, raw.Keys.OrderBy(k => k));
            Assert.Equal(SimulatedReaders.CertificateDer("auth.pem"), raw["9A"]);
            // The parsed form gives an X509Certificate2 for each slot.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.GetAllX509Certificates(Reader, out Dictionary<string, X509Certificate2> parsed));
            Assert.Equal("CN=555000000001, OU=People, O=garradex", parsed["9A"].Subject);
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.GetX509Certificate(Reader, CIVKeyType.CIVKeyTypeSlot9C, out X509Certificate2 signing));
            Assert.Equal("CN=Jane_Smith's garradex ID, OU=People, O=garradex", signing.Subject);
            // A card with certificates in both 9A and 9C is a ClientCertificate card.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.ValidateCardContent(Reader, out var validity));
            Assert.Equal(PIVCardContentValidity.ClientCertificate, validity);

            // Importing needs the user PIN, and a wrong one fails authentication.
            Assert.Equal(PIVAPIReturnCode.ErrorPinAuthenticationFailed, _processor.ImportX509Certificate(Reader, Pin("111111"), CIVKeyType.CIVKeyTypeSlot9D, CertFormat.PEM, File.ReadAllText(Path.Combine(SimulatedReaders.ExampleFolder, "sign.pem"))));
            // With the right PIN, the certificate goes into slot 9D next to the two already there.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.ImportX509Certificate(Reader, Pin("123456"), CIVKeyType.CIVKeyTypeSlot9D, CertFormat.PEM, File.ReadAllText(Path.Combine(SimulatedReaders.ExampleFolder, "sign.pem"))));
            Assert.Equal(new[] { "9A", "9C", "9D" }, Slots());

            // Without its 9C certificate, a card is one still to be personalised.
            Card("certificates 9A only", card => ((JObject)card["civ"]["slots"]).Remove("9C"));
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.ValidateCardContent(Reader, out validity));
            Assert.Equal(PIVCardContentValidity.PersonalizableCard, validity);
        }

        [Fact]
        public void KeyContent_DeleteOneKey_MoveAKey_AndDeleteAllContent()
        {
            Card("key content");

            // Deleting needs the user PIN; with it, slot 9A and its certificate go.
            Assert.Equal(PIVAPIReturnCode.ErrorPinAuthenticationFailed, _processor.DeleteKeyAndAssociatedContent(Reader, Pin("111111"), CIVKeyType.CIVKeyTypeSlot9A));
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.DeleteKeyAndAssociatedContent(Reader, Pin("123456"), CIVKeyType.CIVKeyTypeSlot9A));
            Assert.Equal(new[] { "9C" }, Slots());

            // Moving 9C to 86 leaves 86 as the only slot.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.MoveKeyAndAssociatedContent(Reader, Pin("123456"), CIVKeyType.CIVKeyTypeSlot9C, CIVKeyType.CIVKeyTypeSlot86));
            Assert.Equal(new[] { "86" }, Slots());

            // After all content is deleted, reading certificates answers ErrorProcessEnded and
            // gives null.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.DeleteAllCardContent(Reader, Pin("123456")));
            Assert.Equal(PIVAPIReturnCode.ErrorProcessEnded, _processor.GetAllX509Certificates(Reader, out Dictionary<string, byte[]> none));
            Assert.Null(none);
        }

        [Fact]
        public void DiscoveryObject_IsRead_AndItsPinPolicySet()
        {
            Card("discovery");

            // The discovery object gives the AID bytes and the PIN usage policy as a number,
            // 0x4010 on this card.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.GetDiscoveryObject(Reader, out var discovery));
            Assert.Equal(new byte[] { 0xA0, 0x00, 0x00, 0x03, 0x08, 0x00, 0x00, 0x10, 0x00, 0x01, 0x00 }, discovery.AID);
            Assert.Equal(0x4010, discovery.PinUsagePolicy);

            // The new policy is written to the card, so a fresh read returns 0x6010.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.SetDiscoveryObjectPinPolicy(Reader, 0x6010));
            _processor.GetDiscoveryObject(Reader, out discovery);
            Assert.Equal(0x6010, discovery.PinUsagePolicy);
        }

        [Fact]
        public void KeyPairAndCSR_ForASlot_IsSignedByTheCardsNewKey()
        {
            Card("csr");

            // Generates a P-256 key in slot 82 and a CSR for the given subject name.
            Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.GenerateKeyPairAndCSR(Reader, Pin("123456"), CIVKeyType.CIVKeyTypeSlot82, AlgoId.ECCP256, "Jane_Smith", out byte[] csr));

            // BouncyCastle parses the CSR, Verify checks its signature against the public key it
            // carries, and the subject is the given name as a CN.
            var request = new Pkcs10CertificationRequest(csr);
            Assert.True(request.Verify());
            Assert.Equal("CN=Jane_Smith", request.GetCertificationRequestInfo().Subject.ToString());
            // With a wrong PIN no CSR is made, and csr comes back null.
            Assert.Equal(PIVAPIReturnCode.ErrorPinAuthenticationFailed, _processor.GenerateKeyPairAndCSR(Reader, Pin("111111"), CIVKeyType.CIVKeyTypeSlot82, AlgoId.ECCP256, "Jane_Smith", out csr));
            Assert.Null(csr);
        }

        [Fact]
        public void SpareSlots82To86_AreSupported_AtTheirOwnOIDs()
        {
            // The card keeps each spare slot's certificate at that slot's container OID.
            Card("spare slots", card => card["civ"]["slots"] = new JObject { ["82"] = "auth.pem", ["84"] = "sign.pem", ["85"] = "auth.pem", ["86"] = "sign.pem" });

            Assert.Equal(new[] { "82", "84", "85", "86" }, Slots());
            foreach (var slot in new[] { CIVKeyType.CIVKeyTypeSlot82, CIVKeyType.CIVKeyTypeSlot84, CIVKeyType.CIVKeyTypeSlot85, CIVKeyType.CIVKeyTypeSlot86 })
                Assert.Equal(PIVAPIReturnCode.ErrorNoError, _processor.GetX509Certificate(Reader, slot, out byte[] _));

            // Slot 83, cast from its number, is refused as an invalid parameter and gives null
            // bytes, unlike slots 82, 84, 85 and 86.
            Assert.Equal(PIVAPIReturnCode.ErrorInvalidParameter, _processor.GetX509Certificate(Reader, (CIVKeyType)0x83, out byte[] unsupported));
            Assert.Null(unsupported);
        }
    }
}
