// Stand-in for the outside smart-card API's HSUtils namespace: return codes, its exception and
// the two extension helpers the project calls.
using System;
using System.ComponentModel;
using System.Linq;

namespace HSUtils
{
    public enum CommonReturnCode
    {
        [Description("Success")] OK = 0,
        [Description("Success")] S_OK = 0,
        [Description("Success, nothing found")] S_FALSE = 1,
        [Description("Not found")] NotFound = 2,
        [Description("No card in the reader")] ERR_NO_CARD = 3,
        [Description("Not supported")] ERR_UNSUPPORTED = 4,
        [Description("Out of resources")] ERR_OUT_OF_RESOURCES = 5,
        [Description("Exception")] EXCEPTION = 6
    }

    public class CommonException : Exception
    {
        public CommonReturnCode returnCode;

        public CommonException(string message, CommonReturnCode code = CommonReturnCode.EXCEPTION) : base(message)
        {
            returnCode = code;
        }
    }

    public static class CommonExtensions
    {
        /// <summary>The value's Description text, or an empty string when it has none.</summary>
        public static string ToStringValue(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return description?.Description ?? string.Empty;
        }

        public static void Fill(this byte[] array, byte value)
        {
            for (int i = 0; i < array.Length; i++)
                array[i] = value;
        }
    }
}
