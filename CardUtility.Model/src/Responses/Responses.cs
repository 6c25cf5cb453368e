/*
 * Response carries a success flag, an int error code and a message; DataResponse<T> adds a typed
 * payload; Constants holds two int codes, 6000 and 6001.
 */
namespace CardUtility.Model.Responses
{
    public class Response
    {
        public bool IsSuccess { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class DataResponse<T> : Response
    {
        public T Data { get; set; }
    }

    public class Constants
    {
        public static readonly int CARD_LOCKED = 6000;
        public static readonly int PASSCODE_WRONG = 6001;
    }
}
