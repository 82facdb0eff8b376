/*
 * Holds CSS class strings for four alert severities and matching Font Awesome icon classes; both
 * classes share member names, so one severity name selects both strings.
 */
using System.Dynamic;
using System.Web;

namespace CALVONO.Consumer.Mobile
{
    public static class AlertStyles
    {
        /// <summary>
        /// Each value holds two space-separated classes: the severity name and its light background
        /// variant.
        /// </summary>
        public const string Success = "success bg-success-light";
        public const string Information = "info bg-info-light";
        public const string Warning = "warning bg-warning-light";
        public const string Danger = "danger bg-danger-light";
    }

    public static class AlertIcon
    {
        public const string Success = "fa fa-check-circle";
        public const string Information = "fa fa-info-circle";
        public const string Warning = "fa fa-exclamation-triangle";
        public const string Danger = "fa fa-times-circle";
    }
}
