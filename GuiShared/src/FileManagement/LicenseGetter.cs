using ToolControlSystem;

namespace GuiShared.FileManagement
{
    /// <summary>
    /// Gets the licence for one GUI type from the service; there is no local licence file.
    /// </summary>
    public class LicenseGetter
    {
        private readonly IDisplayManagerBase mInfo;
        private readonly GuiTypes mGuiType;
        private LicenseInfo mLicenseInfo;

        public LicenseGetter(IDisplayManagerBase info, GuiTypes guiType)
        {
            mInfo = info;
            mGuiType = guiType;
        }

        /// <summary>
        /// The licence, asked of the service on first use; throws what the service call throws.
        /// </summary>
        public LicenseInfo LicenseInfo
        {
            get
            {
                if (!DownloadedFromService)
                {
                    ForceGetFromService();
                }
                return mLicenseInfo;
            }
        }

        public bool DownloadedFromService { get; private set; }

        /// <summary>
        /// Asks the service again; null when it grants no licence.
        /// </summary>
        public LicenseInfo ForceGetFromService()
        {
            mLicenseInfo = mInfo.ServiceInterface.GetLicense(mGuiType);
            DownloadedFromService = true;
            return mLicenseInfo;
        }
    }
}
