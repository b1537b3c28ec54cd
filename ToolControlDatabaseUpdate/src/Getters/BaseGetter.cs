/*
 * Each subclass supplies a SELECT with no WHERE or ORDER BY, and the base appends one to look up a
 * single row by Id or to list all rows. Dapper maps the columns by name onto T.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Dapper;

namespace Database.Getters
{
    /// <summary>
    /// Reads the rows of one table as T.
    /// </summary>
    public abstract class BaseGetter<T>
    {
        private readonly DbConnection mConn;
        private readonly string mSelect;

        protected BaseGetter(DbConnection conn, string select)
        {
            mConn = conn;
            // The select must end before any WHERE, since both queries append their own clause to
            // it.
            mSelect = select;
        }

        /// <summary>
        /// Null for an unknown id (such as -1, a new object's).
        /// </summary>
        public T GetByPrimaryKey(int id) => mConn.QuerySingleOrDefault<T>(mSelect + " WHERE Id = @id", new { id });

        /// <summary>
        /// Rows come back in Id order, so the list order stays the same from call to call.
        /// </summary>
        public List<T> GetAll() => mConn.Query<T>(mSelect + " ORDER BY Id").ToList();
    }

    public class WcfLocationGetter : BaseGetter<ToolControlSystem.Wcf.WcfLocation>
    {
        public WcfLocationGetter(DbConnection conn) : base(conn, "SELECT Id, ParentId, Name, LocationType FROM Locations") { }
    }

    public class WcfGroupGetter : BaseGetter<ToolControlSystem.Wcf.WcfGroup>
    {
        public WcfGroupGetter(DbConnection conn) : base(conn, "SELECT Id, Name, HomeLocationId, Deactivated FROM Groups") { }
    }

    public class WcfEmployeeGetter : BaseGetter<ToolControlSystem.Wcf.WcfEmployee>
    {
        public WcfEmployeeGetter(DbConnection conn) : base(conn, "SELECT Id, Name FROM Employees") { }
    }
}
