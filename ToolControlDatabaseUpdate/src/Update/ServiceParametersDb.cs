using System.Data.Common;
using Dapper;
using ToolControlSystem.Wcf;

namespace Database.Update
{
    public class ServiceParametersDb
    {
        private readonly DbConnection mConn;

        public ServiceParametersDb(DbConnection conn)
        {
            mConn = conn;
        }

        /// <summary>
        /// The service parameters from their one row (the schema creates it).
        /// </summary>
        public WcfServiceParameters GetServiceParameters() => new WcfServiceParameters
        {
            SmtpParams = mConn.QuerySingle<SmtpParameters>("SELECT SmtpHost AS Host, SmtpPort AS Port, SmtpSender AS Sender FROM ServiceParameters WHERE Id = 1")
        };
    }
}
