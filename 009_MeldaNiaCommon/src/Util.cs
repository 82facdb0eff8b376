/*
 * Declares the Util class, which holds a single public string constant, MAIL_KEY.
 */
namespace MeldaNia.Common
{
    #region using
    using System.Security.Cryptography;
    using System.Drawing.Drawing2D;
    using System.IO.Compression;
    using System.Net.Mail;
    #endregion

    public class Util
    {
        public const string MAIL_KEY = "YOUR_MAIL_KEY";
    }
}
