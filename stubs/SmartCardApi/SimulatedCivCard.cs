// Stand-in for a Series 10 CIV card (a device): the card in a simulated reader whose JSON entry
// has "civ". It answers the APDUs and library calls the CIV processor sends and keeps its state
// (PINs, retry counters, data objects, keys) for the life of the process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HSASN1DERUtils;
using HSPIVAPIWrapper;
using HSPIVCIVUtils;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace SmartCardSimulation
{
    internal class SimulatedCivCard
    {
        private class Pin
        {
            public byte[] Value;
            public int Retries;
            public int MaxRetries;
        }

        private static readonly Dictionary<string, SimulatedCivCard> _cards = new Dictionary<string, SimulatedCivCard>();
        private static readonly byte[] Success = { 0x90, 0x00 };

        private const string ChuidOID = "2.16.840.1.101.3.7.2.48.0";

        /// <summary>The certificate container the card keeps for each key slot.</summary>
        private static readonly Dictionary<CIVKeyType, string> ContainerOIDs = new Dictionary<CIVKeyType, string>
        {
            { CIVKeyType.CIVKeyTypeSlot9A, "2.16.840.1.101.3.7.2.1.1" },
            { CIVKeyType.CIVKeyTypeSlot9C, "2.16.840.1.101.3.7.2.1.0" },
            { CIVKeyType.CIVKeyTypeSlot9D, "2.16.840.1.101.3.7.2.1.2" },
            { CIVKeyType.CIVKeyTypeSlot9E, "2.16.840.1.101.3.7.2.5.0" },
            { CIVKeyType.CIVKeyTypeSlot82, "1.3.6.1.4.1.54916.7.2.16.2" },
            { CIVKeyType.CIVKeyTypeSlot84, "1.3.6.1.4.1.54916.7.2.16.3" },
            { CIVKeyType.CIVKeyTypeSlot85, "1.3.6.1.4.1.54916.7.2.16.4" },
            { CIVKeyType.CIVKeyTypeSlot86, "1.3.6.1.4.1.54916.7.2.16.5" }
        };

        private readonly byte[] _uid;
        private readonly byte[] _bapNumber;
        private readonly Dictionary<PIVPinType, Pin> _pins;
        private readonly Dictionary<string, byte[]> _dataObjects = new Dictionary<string, byte[]>();
        private readonly Dictionary<CIVKeyType, AsymmetricCipherKeyPair> _keys = new Dictionary<CIVKeyType, AsymmetricCipherKeyPair>();
        private ushort _pinPolicy;
        private bool _pivSelected;
        private bool _bapSelected;
        private PIVPinType? _verified;

        private SimulatedCivCard(SimulatedCiv civ)
        {
            _uid = Simulation.Hex(civ.Uid);
            _bapNumber = Encoding.ASCII.GetBytes(civ.BapNumber ?? string.Empty);
            _pinPolicy = Convert.ToUInt16(civ.PinPolicy, 16);
            _pins = new Dictionary<PIVPinType, Pin>
            {
                { PIVPinType.User, new Pin { Value = Encoding.ASCII.GetBytes(civ.UserPin), Retries = civ.UserPinRetries, MaxRetries = civ.UserPinMaxRetries } },
                { PIVPinType.Administrator, new Pin { Value = Encoding.ASCII.GetBytes(civ.AdminPin), Retries = civ.AdminPinRetries, MaxRetries = civ.AdminPinMaxRetries } }
            };
            var uuid = Simulation.Hex(civ.ChuidUuid);
            _dataObjects[ChuidOID] = new byte[] { 0x34, (byte)uuid.Length }.Concat(uuid)
                .Concat(new byte[] { 0x35, 0x08 }).Concat(Encoding.ASCII.GetBytes("20301231")).Concat(new byte[] { 0xFE, 0x00 }).ToArray();
            foreach (var slot in civ.Slots)
            {
                var der = Simulation.CertificateFile(slot.Value);
                var length = der.Length < 0x80 ? new[] { (byte)der.Length } : new byte[] { 0x82, (byte)(der.Length >> 8), (byte)der.Length };
                _dataObjects[ContainerOIDs[(CIVKeyType)Convert.ToByte(slot.Key, 16)]] =
                    new byte[] { 0x70 }.Concat(length).Concat(der).Concat(new byte[] { 0x71, 0x01, 0x00, 0xFE, 0x00 }).ToArray();
            }
        }

        /// <summary>The CIV card in the reader, or null; the same card keeps its state while it stays in.</summary>
        public static SimulatedCivCard InReader(string readerName)
        {
            var card = readerName == null ? null : Simulation.Reader(readerName)?.Card;
            if (card?.Civ == null)
                return null;
            lock (_cards)
            {
                var key = readerName + "/" + card.Serial;
                if (!_cards.TryGetValue(key, out var civCard))
                    _cards[key] = civCard = new SimulatedCivCard(card.Civ);
                return civCard;
            }
        }

        /// <summary>What a card reset clears: the selected applets and the verified PIN.</summary>
        public void Reset()
        {
            _pivSelected = _bapSelected = false;
            _verified = null;
        }

        public byte[] Transmit(byte[] apdu)
        {
            byte cla = apdu[0], ins = apdu[1], p1 = apdu[2], p2 = apdu[3];
            // Only a one-byte Lc at apdu[4] is read. An ISO 7816-4 extended-length APDU starts its
            // Lc with 00, so its data comes out empty here, where a card supporting extended
            // length would read the full body.
            var data = apdu.Length > 5 ? apdu.Skip(5).Take(apdu[4]).ToArray() : new byte[0];
            switch (ins)
            {
                case 0xA4 when cla == 0x01:
                    _bapSelected = true;
                    return Success;
                case 0xA4:
                    _pivSelected = data.SequenceEqual(PIVCIVUtils.PIVApplicationId);
                    // A PIV card answers SELECT with its application property template ahead of 90
                    // 00. This stub returns the status word alone.
                    return _pivSelected ? Success : new byte[] { 0x6A, 0x82 };
                case 0xCA when cla == 0x01 && p1 == 0x00 && p2 == 0x45:
                    return _bapSelected ? _bapNumber.Concat(Success).ToArray() : new byte[] { 0x69, 0x85 };
                case 0x70 when p1 == 0x80:
                    _bapSelected = false;
                    return Success;
                case 0xCB when _pivSelected:
                    return GetDataObject(data.Skip(2).Take(data.Length > 1 ? data[1] : 0).ToArray());
                case 0xDB when _pivSelected && data.Length > 0 && data[0] == 0x7E:
                    return PutDiscoveryObject(data);
                // UPDATE BINARY is answered with 90 00 but stores nothing, unlike an ISO 7816-4
                // card, which writes the data into the selected file.
                case 0xD6:
                    return Success;
                case 0xCB:
                case 0xDB:
                    return new byte[] { 0x69, 0x85 };
                default:
                    return new byte[] { 0x6D, 0x00 };
            }
        }

        private byte[] GetDataObject(byte[] tag)
        {
            if (tag.SequenceEqual(new byte[] { 0xCF }))
                return new byte[] { 0xCF, (byte)_uid.Length }.Concat(_uid).Concat(Success).ToArray();
            if (tag.SequenceEqual(new byte[] { 0x7E }))
                return new byte[] { 0x7E, 0x12, 0x4F, 0x0B }.Concat(PIVCIVUtils.PIVApplicationId).Concat(new byte[] { 0x01, 0x00, 0x5F, 0x2F, 0x02, (byte)(_pinPolicy >> 8), (byte)_pinPolicy })
                    .Concat(Success).ToArray();
            var pinType = tag.SequenceEqual(new byte[] { 0x7F, 0x72 }) ? PIVPinType.User : tag.SequenceEqual(new byte[] { 0x7F, 0x74 }) ? PIVPinType.Administrator : (PIVPinType?)null;
            if (pinType == null)
                return new byte[] { 0x6A, 0x82 };
            var pin = _pins[pinType.Value];
            return tag.Concat(new byte[] { 0x0B, 0x5F, 0x01, 0x01, (byte)pinType.Value, 0x9F, 0x17, 0x01, (byte)pin.Retries, 0x93, 0x01, (byte)pin.MaxRetries })
                .Concat(Success).ToArray();
        }

        private byte[] PutDiscoveryObject(byte[] data)
        {
            for (int i = 0; i + 4 < data.Length; i++)
            {
                if (data[i] == 0x5F && data[i + 1] == 0x2F && data[i + 2] == 0x02)
                {
                    _pinPolicy = (ushort)((data[i + 3] << 8) | data[i + 4]);
                    return Success;
                }
            }
            return new byte[] { 0x6A, 0x80 };
        }

        public PIVAPIReturnCode GetData(string oid, out byte[] value)
        {
            return _dataObjects.TryGetValue(oid, out value) ? PIVAPIReturnCode.ErrorNoError : PIVAPIReturnCode.ErrorDataNotFound;
        }

        public PIVAPIReturnCode PutData(string oid, byte[] value)
        {
            if (_verified == null)
                return PIVAPIReturnCode.ErrorSecurityStatusNotSatisfied;
            if (value == null)
                _dataObjects.Remove(oid);
            else
                _dataObjects[oid] = value;
            return PIVAPIReturnCode.ErrorNoError;
        }

        /// <summary>Checks a PIN against an authenticator (83 reference, 81 PIN, padded with FF or not).</summary>
        private PIVAPIReturnCode Verify(byte[] authenticator, out PIVPinType pinType)
        {
            List<KeyValuePair<byte, byte[]>> entries = null;
            ASN1Utilities.ExtractDERTLVEntries(authenticator, authenticator.Length, ref entries);
            pinType = (PIVPinType)entries.FirstOrDefault(e => e.Key == 0x83).Value?.FirstOrDefault();
            var offered = entries.FirstOrDefault(e => e.Key == 0x81).Value?.TakeWhile(b => b != 0xFF).ToArray();
            if (offered == null || !_pins.TryGetValue(pinType, out var pin))
                return PIVAPIReturnCode.ErrorInvalidParameter;
            // A blocked PIN fails whatever is offered.
            if (pin.Retries == 0)
                return PIVAPIReturnCode.ErrorPinAuthenticationFailed;
            if (!offered.SequenceEqual(pin.Value))
            {
                pin.Retries--;
                return PIVAPIReturnCode.ErrorPinAuthenticationFailed;
            }
            pin.Retries = pin.MaxRetries;
            return PIVAPIReturnCode.ErrorNoError;
        }

        public PIVAPIReturnCode Login(byte[] authenticator)
        {
            var returnCode = Verify(authenticator, out PIVPinType pinType);
            if (returnCode == PIVAPIReturnCode.ErrorNoError)
                _verified = pinType;
            return returnCode;
        }

        public PIVAPIReturnCode Logout()
        {
            _verified = null;
            return PIVAPIReturnCode.ErrorNoError;
        }

        public PIVAPIReturnCode ChangePin(byte[] authenticator, byte[] newPin)
        {
            var returnCode = Verify(authenticator, out PIVPinType pinType);
            if (returnCode == PIVAPIReturnCode.ErrorNoError)
                _pins[pinType].Value = newPin.TakeWhile(b => b != 0xFF).ToArray();
            return returnCode;
        }

        /// <summary>Sets a new PIN and resets its counter, once the administrator PIN is verified.</summary>
        public PIVAPIReturnCode UnblockPin(PIVPinType pinType, byte[] newPin)
        {
            if (_verified != PIVPinType.Administrator)
                return PIVAPIReturnCode.ErrorSecurityStatusNotSatisfied;
            var pin = _pins[pinType];
            pin.Value = newPin.TakeWhile(b => b != 0xFF).ToArray();
            pin.Retries = pin.MaxRetries;
            return PIVAPIReturnCode.ErrorNoError;
        }

        public PIVAPIReturnCode ZeroizeKey(CIVKeyType keyType)
        {
            if (_verified == null)
                return PIVAPIReturnCode.ErrorSecurityStatusNotSatisfied;
            _keys.Remove(keyType);
            return PIVAPIReturnCode.ErrorNoError;
        }

        /// <summary>Moves a slot's key, and its certificate when asked, to another slot.</summary>
        public PIVAPIReturnCode MoveKey(CIVKeyType source, CIVKeyType destination, bool moveCertificate)
        {
            if (_verified == null)
                return PIVAPIReturnCode.ErrorSecurityStatusNotSatisfied;
            if (!ContainerOIDs.ContainsKey(source) || !ContainerOIDs.ContainsKey(destination))
                return PIVAPIReturnCode.ErrorInvalidParameter;
            var hasKey = _keys.TryGetValue(source, out var keyPair);
            var hasCertificate = moveCertificate && _dataObjects.ContainsKey(ContainerOIDs[source]);
            if (!hasKey && !hasCertificate)
                return PIVAPIReturnCode.ErrorDataNotFound;
            if (hasKey)
            {
                _keys[destination] = keyPair;
                _keys.Remove(source);
            }
            if (hasCertificate)
            {
                _dataObjects[ContainerOIDs[destination]] = _dataObjects[ContainerOIDs[source]];
                _dataObjects.Remove(ContainerOIDs[source]);
            }
            return PIVAPIReturnCode.ErrorNoError;
        }

        /// <summary>Generates a key pair in a slot; the factory handed back signs with the card's private key.</summary>
        public PIVAPIReturnCode GenerateKeyPair(CIVKeyType keyType, AlgoId algorithm, out AsymmetricKeyParameter publicKey, out ISignatureFactory signatureFactory)
        {
            publicKey = null;
            signatureFactory = null;
            if (_verified == null)
                return PIVAPIReturnCode.ErrorSecurityStatusNotSatisfied;
            IAsymmetricCipherKeyPairGenerator generator;
            string signatureAlgorithm;
            switch (algorithm)
            {
                case AlgoId.RSA2048:
                    generator = new RsaKeyPairGenerator();
                    generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
                    signatureAlgorithm = "SHA256WITHRSA";
                    break;
                case AlgoId.ECCP256:
                    generator = new ECKeyPairGenerator();
                    generator.Init(new ECKeyGenerationParameters(SecObjectIdentifiers.SecP256r1, new SecureRandom()));
                    signatureAlgorithm = "SHA256WITHECDSA";
                    break;
                default:
                    return PIVAPIReturnCode.ErrorInvalidParameter;
            }
            // The key pair is made in software and kept in process memory, and the returned
            // signature factory holds the private key itself. A smart card generates the private
            // key on the card and never releases it, signing inside the card instead.
            var keyPair = generator.GenerateKeyPair();
            _keys[keyType] = keyPair;
            publicKey = keyPair.Public;
            signatureFactory = new Asn1SignatureFactory(signatureAlgorithm, keyPair.Private);
            return PIVAPIReturnCode.ErrorNoError;
        }
    }
}
