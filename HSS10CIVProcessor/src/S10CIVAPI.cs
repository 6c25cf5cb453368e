/*
 * Holds dotted-decimal object identifier strings as compile-time constants, one per named X.509
 * certificate role, with no logic or state.
 */
using HSPIVCIVUtils;

namespace HSS10CIVProcessor
{
	public static class S10CIVAPI{
		/// <summary>
		/// All five identifiers share one arc and differ only in the final component, which runs
		/// from 2 through 6.
		/// </summary>
		public const string OID_X509_SPARE_PIV_AUTHENTICATION = "1.3.6.1.4.1.54916.7.2.16.2";

		public const string OID_X509_SPARE_DIGITAL_SIGNATURE = "1.3.6.1.4.1.54916.7.2.16.3";

		public const string OID_X509_SPARE_KEY_MANAGEMENT = "1.3.6.1.4.1.54916.7.2.16.4";

		public const string OID_X509_SPARE_CARD_AUTHENTICATION = "1.3.6.1.4.1.54916.7.2.16.5";

		public const string OID_X509_SPARE_REAL_SIGNATURE = "1.3.6.1.4.1.54916.7.2.16.6";

	}
}
