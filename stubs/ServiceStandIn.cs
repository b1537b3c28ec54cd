// STAND-IN: the program's service is a server these machines lack. This class takes its place over
// the program's own database (the same file in a run) and writes through the project's Db classes.
// Its licence request always refuses.
using System.Collections.Generic;
using System.Data.Common;
using Database;
using Database.Update;
using ToolControlSystem;
using ToolControlSystem.Interfaces;
using ToolControlSystem.Wcf;

namespace Stubs
{
    public class ServiceStandIn : IToolControlService
    {
        private readonly string mConnectionString;

        public ServiceStandIn(string connectionString)
        {
            mConnectionString = connectionString;
        }

        /// <summary>
        /// Refuses: there is no licence server here, so no program type is licensed.
        /// </summary>
        public LicenseInfo GetLicense(GuiTypes guiType) => null;

        public void UpdateNotification(WcfNotificationUpdate update)
        {
            using (DbConnection conn = Open())
            {
                new NotificationsDb(conn, true).Update(update);
            }
        }

        public int UpdateGroup(WcfGroupUpdate update)
        {
            using (DbConnection conn = Open())
            {
                return new GroupsDb(conn).Update(update);
            }
        }

        public List<WcfAttachmentInfo> GetAttachmentList(WcfAttachmentInfoTransferRequest request)
        {
            using (DbConnection conn = Open())
            {
                return new AttachmentsDb(conn).GetList(request);
            }
        }

        private DbConnection Open()
        {
            DbConnection conn = DalFactory.GetDbConnection(mConnectionString);
            conn.Open();
            return conn;
        }
    }
}
