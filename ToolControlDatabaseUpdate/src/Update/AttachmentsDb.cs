/*
 * Lists the attachments of one object, found by its object type and id, sorted by name.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Dapper;
using ToolControlSystem.Wcf;

namespace Database.Update
{
    /// <summary>
    /// The files attached to objects.
    /// </summary>
    public class AttachmentsDb
    {
        private readonly DbConnection mConn;

        public AttachmentsDb(DbConnection conn)
        {
            mConn = conn;
        }

        public List<WcfAttachmentInfo> GetList(WcfAttachmentInfoTransferRequest request) => mConn.Query<WcfAttachmentInfo>(
            "SELECT Name, Size, Added FROM Attachments WHERE ObjectType = @ObjectType AND ObjectId = @ObjectId ORDER BY Name",
            new { ObjectType = (int)request.ObjectType, request.ObjectId }).ToList();
    }
}
