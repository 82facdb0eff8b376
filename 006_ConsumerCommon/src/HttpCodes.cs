namespace Consumer.Common
{
    /// <summary>
    /// Códigos HTTP.
    /// </summary>
    public static class HttpCodes
    {
        /// <summary>
        /// OK - 200.
        /// </summary>
        public static int OK200 => 200;
        /// <summary>
        /// MultiStatus - 207.
        /// </summary>
        public static int MultiStatus207 => 207;
        /// <summary>
        /// 400 Bad Request.
        /// </summary>
        public static int BadRequest400 => 400;
        /// <summary>
        /// Não autorizado - 401.
        /// </summary>
        public static int Unauthorized401 => 401;
        /// <summary>
        /// 403 Forbidden.
        /// </summary>
        public static int Forbidden403 => 403;
        /// <summary>
        /// 404 Not Found.
        /// </summary>
        public static int NotFound404 => 404;
        /// <summary>
        /// 406 Not Acceptable.
        /// </summary>
        public static int NotAcceptable406 => 406;
        /// <summary>
        /// 409 Conflict.
        /// </summary>
        public static int Conflict409 => 409;
        /// <summary>
        /// 410 Gone.
        /// </summary>
        public static int Gone410 { get; set; } = 410;
        /// <summary>
        /// 417 ExpectationFailed.
        /// </summary>
        public static int ExpectationFailed417 => 417;
        /// <summary>
        /// 418 I'm a teapot.
        /// </summary>
        public static int ImATeapot418 => 418;
        /// <summary>
        /// 499  Client Closed Request.
        /// </summary>
        public static int ClientClosedRequest499 => 499;
        /// <summary>
        /// 500 Internal Server Error.
        /// </summary>
        public static int InternalServerError500 => 500;
        /// <summary>
        /// 502 Bad Gateway.
        /// </summary>
        public static int BadGateway502 => 502;
        /// <summary>
        /// 503 Service Unavailable.
        /// </summary>
        public static int ServiceUnavailable503 => 503;
        /// <summary>
        /// 504 Gateway Timeout.
        /// </summary>
        public static int GatewayTimeout504 => 504;
        /// <summary>
        /// 524 Timeout (CloudFlare).
        /// </summary>
        public static int Timeout524 => 524;
    }
}
