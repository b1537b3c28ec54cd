using System;
using System.Runtime.Serialization;

namespace ToolControlSystem
{
    /// <summary>
    /// The licence the service hands out: when it expires and which installations it allows.
    /// </summary>
    [DataContract]
    public class LicenseInfo
    {
        [DataMember]
        public DateTime ExpirationDate { get; set; }

        [DataMember]
        public bool AllowServiceInstallation { get; set; }

        [DataMember]
        public bool AllowToolCribInstance { get; set; }

        [DataMember]
        public bool IsServiceDemo { get; set; }

        [DataMember]
        public bool IsToolCribInstanceDemo { get; set; }

        /// <summary>
        /// Whole days from now to the expiration date; negative once it has passed.
        /// </summary>
        public int DaysUntilExpiration(DateTime now) => (ExpirationDate.Date - now.Date).Days;

        public bool IsServiceDemoExpired => IsServiceDemo && DaysUntilExpiration(DateTime.Now) < 0;

        public bool IsToolCribInstanceDemoExpired => IsToolCribInstanceDemo && DaysUntilExpiration(DateTime.Now) < 0;
    }
}
