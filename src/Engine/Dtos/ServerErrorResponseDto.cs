namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// A failed server request. ErrorCode, ErrorDetail and ErrorDebug come from the server's JSON
    /// error body; RequestedUrl and StatusCode are filled in by the client. A request that got no
    /// answer has StatusCode 0.
    /// </summary>
    public class ServerErrorResponseDto
    {
        public enum ErrorCodes
        {
            Unknown,
            InvalidParameter,
            PURCHASING_ALREADY_GRANTED,
            READ_VERIFY,
            INSUFFICIENT_FUNDS
        }

        public string RequestedUrl;
        public int StatusCode;
        public ErrorCodes ErrorCode;
        public string ErrorDetail;
        public string ErrorDebug;

        public override string ToString()
        {
            return string.Format("StatusCode: {0}, ErrorCode: {1}, ErrorDetail: '{2}', ErrorDebug: '{3}', RequestedUrl: {4}",
                StatusCode, ErrorCode, ErrorDetail, ErrorDebug, RequestedUrl);
        }
    }
}
