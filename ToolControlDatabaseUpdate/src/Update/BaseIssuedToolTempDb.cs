/*
 * Builds four temporary tables of issued-tool rows on a caller's connection and returns SQL text
 * that reads from them. ExecuteAction is the entry point: under a static lock it constructs an
 * instance, runs the caller's action on it, then drops the tables. The constructor fills the
 * tables in order. The two system tables come from IssuedTools joined to Tools, split by whether
 * the tool has any status whose type sets HideIssuedTool. The two filtered tables copy those rows,
 * keeping only rows tied to the filter location's descendants in LocationsClosure. The query
 * methods only return strings, so the action must run them on the same connection while the tables
 * still exist.
 */
using System;
using System.Data;
using System.Data.Common;
using Common.DbModel;
using Common.BackEnd;
using ToolControl.BaseClasses;
using ToolControl.BaseClasses.DataAccess;
using ToolControlSystem.Languages;


namespace ToolControl.Database.Update
{
    /// <summary>
    /// Handles temporary database tables that store all the currently issued tools
    /// </summary>
    public class BaseIssuedToolTempDb : IDisposable
    {
        /// <summary>
        /// Every create, insert and drop command runs on this connection. The class never opens or
        /// closes it.
        /// </summary>
        protected readonly DbConnection mDbConnection;

        /// <summary>
        /// These bare names go to createTempTable, which adds the prefix itself. The prefixed
        /// fields below are the names embedded in the SQL text.
        /// </summary>
        private const string ISSUED_SYSTEM_TEMP_TABLE_NAME_NO_PREFIX = "IssuedSystemTemp";
        private const string OUTOFBOX_SYSTEM_TEMP_TABLE_NAME_NO_PREFIX = "OutOfBoxSystemTemp";
        private const string ISSUED_FILTERED_TEMP_TABLE_NAME_NO_PREFIX = "IssuedFilteredTemp";
        private const string OUTOFBOX_FILTERED_TEMP_TABLE_NAME_NO_PREFIX = "OutOfBoxFilteredTemp";

        protected readonly string ISSUED_SYSTEM_TEMP_TABLE_NAME = DalFactory.TEMP_TABLE_PREFIX + ISSUED_SYSTEM_TEMP_TABLE_NAME_NO_PREFIX;
        protected readonly string OUTOFBOX_SYSTEM_TEMP_TABLE_NAME = DalFactory.TEMP_TABLE_PREFIX + OUTOFBOX_SYSTEM_TEMP_TABLE_NAME_NO_PREFIX;
        protected readonly string ISSUED_FILTERED_TEMP_TABLE_NAME = DalFactory.TEMP_TABLE_PREFIX + ISSUED_FILTERED_TEMP_TABLE_NAME_NO_PREFIX;
        protected readonly string OUTOFBOX_FILTERED_TEMP_TABLE_NAME = DalFactory.TEMP_TABLE_PREFIX + OUTOFBOX_FILTERED_TEMP_TABLE_NAME_NO_PREFIX;

        /// <summary>
        /// Static, so one lock is shared by every instance and every caller of ExecuteAction.
        /// </summary>
        protected static readonly object mLockObject = new object();

        /// <summary>
        /// The static lock serialises every use, because all instances share the same fixed temp
        /// table names on whatever connection is passed; two overlapping instances would collide on
        /// create and drop. The tables live only for the duration of the action and are dropped on
        /// dispose even if the action, or creating them, throws.
        /// </summary>
        public static void ExecuteAction(DbConnection dbConnection, int filterLocationId,
            Action<BaseIssuedToolTempDb> theAction)
        {
            lock (mLockObject)
            {
                // If the constructor throws, the using never receives an instance. The exception
                // leaves the lock and the constructor has already dropped what it created.
                using (var issuedToolDb = new BaseIssuedToolTempDb(dbConnection, filterLocationId))
                {
                    // The action gets query strings naming the fixed temp tables. It should run
                    // them before returning, because dispose drops the tables right after.
                    theAction.Invoke(issuedToolDb);
                }
            }
        }

        /// <summary>
        /// Protected, so outside code gets an instance only through ExecuteAction.
        /// </summary>
        protected BaseIssuedToolTempDb(DbConnection dbConnection, int filterLocationId)
        {
            mDbConnection = dbConnection;
            try
            {
                // Order matters: the filtered tables select from the system tables, so those must
                // exist and be filled first.
                CreateTempTables(filterLocationId);
            }
            catch
            {
                // The using in ExecuteAction never gets this instance, so the tables already
                // created are dropped here.
                Dispose();
                // A bare throw rethrows the original exception with its stack trace after the
                // cleanup.
                throw;
            }
        }

        /// <summary>
        /// Each IssuedTools row becomes one row with Quantity 1.0. If any status of the tool has a
        /// type with HideIssuedTool = 1, the row goes to the out-of-box table; otherwise it goes to
        /// the issued table. For the filtered copies, a match on either HomeLocationID or
        /// LocationID is enough. For example, with a closure row (Ancestor 10, Descendant 12) and
        /// filter 10, a row with HomeLocationID 12 and LocationID 30 is kept.
        /// </summary>
        private void CreateTempTables(int filterLocationId)
        {
            // ISSUED TEMP TABLE
            createTempTable(ISSUED_SYSTEM_TEMP_TABLE_NAME_NO_PREFIX,@"
                    -- ISSUED_SYSTEM_TEMP_TABLE
                    SELECT
                       issued.EmployeeID
                      ,issued.ToolID
                      ,issued.LocationID
                      ,t.HomeLocationID
                      ,t.DeviceLocationID
                      ,1.0 AS Quantity
                    FROM IssuedTools issued
                    INNER JOIN Tools t ON t.ID = issued.ToolID
                    WHERE
                    issued.ToolID NOT IN
                     (
                       SELECT
                          ts.ToolID
                       FROM ToolStatus ts
                       INNER JOIN StatusTypes st ON st.ID = ts.StatusID
                       WHERE st.HideIssuedTool = 1
                    )
                    -- ISSUED_SYSTEM_TEMP_TABLE END
                    ");

            // OUT OF BOX TEMP TABLE
            createTempTable(OUTOFBOX_SYSTEM_TEMP_TABLE_NAME_NO_PREFIX, @"
                    -- OUTOFBOX_SYSTEM_TEMP_TABLE
                    SELECT
                       issued.EmployeeID
                      ,issued.ToolID
                      ,issued.LocationID
                      ,t.HomeLocationID
                      ,t.DeviceLocationID
                      ,1.0 AS Quantity
                    FROM IssuedTools issued
                    INNER JOIN Tools t ON t.ID = issued.ToolID
                    WHERE
                    issued.ToolID IN
                     (
                       SELECT
                          ts.ToolID
                       FROM ToolStatus ts
                       INNER JOIN StatusTypes st ON st.ID = ts.StatusID
                       WHERE st.HideIssuedTool = 1
                    )
                    -- OUTOFBOX_SYSTEM_TEMP_TABLE END
                    ");

            // ISSUED FILTERED TEMP TABLE
            createTempTable(ISSUED_FILTERED_TEMP_TABLE_NAME_NO_PREFIX, @"
                    -- ISSUED_FILTERED_TEMP_TABLE
                    SELECT
                       issued.EmployeeID
                      ,issued.ToolID
                      ,issued.LocationID
                      ,issued.HomeLocationID
                      ,issued.DeviceLocationID
                      ,issued.Quantity
                    FROM " + ISSUED_SYSTEM_TEMP_TABLE_NAME + @" issued
                    WHERE
                    (
                      issued.HomeLocationID IN
                      (
                        Select Descendant
                         FROM LocationsClosure tree
                         WHERE tree.Ancestor = @filterlocationID
                      )
                      OR
                      issued.LocationID IN
                      (
                        Select Descendant
                        FROM LocationsClosure tree
                        WHERE tree.Ancestor = @filterlocationID
                      )
                    )
                    -- ISSUED_FILTERED_TEMP_TABLE END
                    ", DalFactory.GetDbParameter("@filterlocationID", SqlDbType.Int, filterLocationId));

            // OUT OF BOX FILTERED TEMP TABLE
            createTempTable(OUTOFBOX_FILTERED_TEMP_TABLE_NAME_NO_PREFIX, @"
                    -- OUTOFBOX_FILTERED_TEMP_TABLE
                    SELECT
                       issued.EmployeeID
                      ,issued.ToolID
                      ,issued.LocationID
                      ,issued.HomeLocationID
                      ,issued.DeviceLocationID
                      ,issued.Quantity
                    FROM " + OUTOFBOX_SYSTEM_TEMP_TABLE_NAME + @" issued
                    WHERE
                    (
                      issued.HomeLocationID IN
                      (
                        Select Descendant
                         FROM LocationsClosure tree
                         WHERE tree.Ancestor = @filterlocationID
                      )
                      OR
                      issued.LocationID IN
                      (
                        Select Descendant
                        FROM LocationsClosure tree
                        WHERE tree.Ancestor = @filterlocationID
                      )
                    )
                    -- OUTOFBOX_FILTERED_TEMP_TABLE END
                    ", DalFactory.GetDbParameter("@filterlocationID", SqlDbType.Int, filterLocationId));

        }

        /// <summary>
        /// One row per device inventory location, summing issued rows from the unfiltered table
        /// whose DeviceLocationID or LocationID equals it. The LEFT JOIN plus COALESCE yields 0 for
        /// locations with nothing issued. For example, two rows for employee 7 and one for employee
        /// 9 give issuedCount 3 and employeesWithIssuedCount 2.
        /// </summary>
        public string DeviceIssuedCountQuery()
        {
            return @"
                -- DeviceIssuedCountQuery
                SELECT
                  dev.InventoryLocationID
                 ,COALESCE(SUM(fi.Quantity),0) AS issuedCount
                 ,COUNT(DISTINCT fi.EmployeeID) AS employeesWithIssuedCount
                FROM Devices dev
                INNER JOIN Locations loc ON loc.ID = dev.InventoryLocationID
                LEFT JOIN " + ISSUED_SYSTEM_TEMP_TABLE_NAME + @" fi ON fi.DeviceLocationID = loc.ID OR fi.LocationID = loc.ID
                GROUP BY dev.InventoryLocationID
                -- DeviceIssuedCountQuery END
                ";
        }

        /// <summary>
        /// out of the box tool
        /// </summary>
        public string DeviceOutOfBoxToolQuery()
        {
            // Same shape as the issued count but over the unfiltered out-of-box table, with no
            // employee count. Locations without matches still appear with 0.
            return @"
                -- DeviceOutOfBoxToolQuery
                SELECT
                  dev.InventoryLocationID
                 ,COALESCE(SUM(fi.Quantity),0) AS issuedCount
                FROM Devices dev
                INNER JOIN Locations loc ON loc.ID = dev.InventoryLocationID
                LEFT JOIN " + OUTOFBOX_SYSTEM_TEMP_TABLE_NAME + @" fi ON fi.DeviceLocationID = loc.ID OR fi.LocationID = loc.ID
                GROUP BY dev.InventoryLocationID
                -- DeviceOutOfBoxToolQuery END
                ";
        }

        /// <summary>
        /// Reads no temp table. It counts, per inventory location, the alerting status rows of the
        /// device's own tool, excluding tools with any HideIssuedTool status. A tool with two
        /// alerting statuses adds 2. Because the joins are inner, locations with no alerts are
        /// absent rather than 0.
        /// </summary>
        public string DeviceAlertsToolCountQuery()
        {
            return @"
                -- DeviceAlertsToolCountQuery
                SELECT
                  dev.InventoryLocationID
                 ,COUNT(ts.StatusID) AS alertCount
                FROM Devices dev
                INNER JOIN Tools t ON t.ID = dev.ToolID
                INNER JOIN ToolStatus ts ON ts.ToolID = t.ID
                INNER JOIN StatusTypes st ON st.ID = ts.StatusID
                WHERE st.GenerateAlert = 1 AND
                t.ID NOT IN
                 (
                   SELECT
                      ts2.ToolID
                   FROM ToolStatus ts2
                   INNER JOIN StatusTypes st2 ON st2.ID = ts2.StatusID
                   WHERE st2.HideIssuedTool = 1
                )
                GROUP BY dev.InventoryLocationID
                -- DeviceAlertsToolCountQuery END
                ";
        }

        /// <summary>
        /// Uses the location-filtered issued table. It keeps only rows whose LocationID is a
        /// device's inventory location but differs from the tool's own DeviceLocationID. It then
        /// counts alerting status rows of those tools per location. Inner joins mean locations with
        /// no such rows do not appear.
        /// </summary>
        public string DeviceDropOffAlertsToolCountQuery()
        {
            return @"
                -- DeviceDropOffAlertsToolCountQuery
                SELECT
                  dev.InventoryLocationID
                  ,COUNT(ts.StatusID) AS alertCount
                FROM Devices dev
                INNER JOIN " + ISSUED_FILTERED_TEMP_TABLE_NAME + @" fi ON fi.LocationID = dev.InventoryLocationID AND fi.DeviceLocationID <> fi.LocationID
                INNER JOIN ToolStatus ts ON ts.ToolID = fi.ToolID
                INNER JOIN StatusTypes st ON st.ID = ts.StatusID
                WHERE st.GenerateAlert = 1 AND
                fi.ToolID NOT IN
                 (
                   SELECT
                      ts2.ToolID
                   FROM ToolStatus ts2
                   INNER JOIN StatusTypes st2 ON st2.ID = ts2.StatusID
                   WHERE st2.HideIssuedTool = 1
                )
                GROUP BY dev.InventoryLocationID
                -- DeviceDropOffAlertsToolCountQuery END
                ";
        }

        /// <summary>
        /// IF EXISTS lets this run after a partial create in the constructor's catch, as well as
        /// after a full create. All four drops go in one command.
        /// </summary>
        public void Dispose()
        {
            using (var dbCommand = DalFactory.GetDbCommand(@"
                DROP TABLE IF EXISTS " + ISSUED_SYSTEM_TEMP_TABLE_NAME + @";
                DROP TABLE IF EXISTS " + ISSUED_FILTERED_TEMP_TABLE_NAME + @";
                DROP TABLE IF EXISTS " + OUTOFBOX_SYSTEM_TEMP_TABLE_NAME + @";
                DROP TABLE IF EXISTS " + OUTOFBOX_FILTERED_TEMP_TABLE_NAME + @";
                ", mDbConnection))
            {
                dbCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs two commands: first a create with six fixed columns, then an INSERT ... SELECT.
        /// Each insertQuery must select exactly those six columns in that order. Only the filtered
        /// tables pass a parameter.
        /// </summary>
        private void createTempTable(string tableNameNoPrefix, string insertQuery,
            DbParameter parameter = null)
        {
            using (var dbCommand = DalFactory.GetDbCommand(DalFactory.CREATE_TEMP_TABLE + tableNameNoPrefix + @"
                    (
                        EmployeeID int,
                        ToolID int,
                        LocationID int,
                        HomeLocationID int,
                        DeviceLocationID int,
                        Quantity decimal
                    );", mDbConnection))
            {
                dbCommand.ExecuteNonQuery();
            }

            // The name is prefixed with TEMP_TABLE_PREFIX, so it matches the prefixed names the
            // other queries embed.
            using (var dbCommand = DalFactory.GetDbCommand(@"INSERT INTO " + DalFactory.TEMP_TABLE_PREFIX + tableNameNoPrefix + @"
                        (EmployeeID,ToolID, LocationID, HomeLocationID, DeviceLocationID, Quantity)
                        " + insertQuery + ";", mDbConnection))
            {
                // A null parameter adds nothing, for the system tables whose SQL has no
                // placeholders.
                if (parameter != null)
                {
                    dbCommand.Parameters.Add(parameter);
                }
                dbCommand.ExecuteNonQuery();
            }
        }
    }
}
