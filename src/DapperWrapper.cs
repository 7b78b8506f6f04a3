/*
 * Runs SQL Server statements through Dapper. Each query or command method opens its own
 * SqlConnection from the stored connection string, runs one statement, and disposes the connection
 * before returning. Overloads differ only in how parameters are passed: none, a DynamicParameters
 * bag, or any object whose properties Dapper binds by name. MapEntity separately turns a dynamic
 * Dapper result into typed objects.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Reflection;

namespace Bridavex
{
    public class DapperWrapper
    {
        private string ConnectionString;
        public DapperWrapper(string ConnectionString){
            this.ConnectionString = ConnectionString;
        }
        /// <summary>
        /// Entity is used only for its runtime type's public properties. Each row gets a fresh T
        /// whose properties are filled from columns of the same name.
        /// </summary>
        public static IEnumerable<T> MapEntity<T>(T Entity, object DapperResult) where T:new()
        {
            List<T> Entities = new List<T>();
            PropertyInfo[] PropertyList = Entity.GetType().GetProperties();
            foreach (dynamic Row in (dynamic)DapperResult)
            {
                T NewEntity = new T();
                foreach (PropertyInfo PI in PropertyList)
                {
                    // Dapper's dynamic rows implement IDictionary<string, object>, which allows
                    // lookup by property name.
                    var Columns = (IDictionary<string, object>)Row;
                    var ColumnValue = Columns[PI.Name];
                    // A SQL NULL arrives as null and is skipped, so the property keeps whatever
                    // value new T() gave it.
                    if (ColumnValue != null)
                    {
                        PI.SetValue(NewEntity, GeneralUtil.ChangeType(ColumnValue, PI.PropertyType), null);
                    }
                }
                Entities.Add(NewEntity);

            }
            return Entities;
        }
        public IEnumerable<dynamic> Query(string QueryString)
        {
            using (IDbConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Dapper buffers all rows by default, so the results are read before the using
                // block closes the connection.
                return conn.Query(QueryString);
            }
        }
        public IEnumerable<dynamic> Query(string QueryString, DynamicParameters Parameters)
        {
            using (IDbConnection conn = new SqlConnection(this.ConnectionString)){
                return conn.Query(QueryString, Parameters);
            }
        }
        public IEnumerable<dynamic> Query(string QueryString, dynamic Parameters)
        {
            using (IDbConnection conn = new SqlConnection(this.ConnectionString))
            {
                // The cast to object is required because extension methods like Query cannot be
                // dispatched with a dynamic argument.
                return conn.Query(QueryString, (object)Parameters);
            }
        }
        public int ExecuteScalar(string QueryString)
        {
            using (IDbConnection conn = new SqlConnection(this.ConnectionString))
            {
                // Returns the first column of the first row, converted to int.
                return conn.ExecuteScalar<int>(QueryString);
            }
        }
        public int ExecuteScalar(string QueryString, DynamicParameters Parameters)
        {
            using (IDbConnection conn = new SqlConnection(this.ConnectionString))
            {
                return conn.ExecuteScalar<int>(QueryString, Parameters);
            }
        }
        public int ExecuteScalar(string QueryString, dynamic Parameters)
        {
            using (IDbConnection conn = new SqlConnection(this.ConnectionString))
            {
                return conn.ExecuteScalar<int>(QueryString, (object)Parameters);
            }
        }
        public int Execute(string QueryString, DynamicParameters Parameters)
        {
            using (IDbConnection connection = new SqlConnection(this.ConnectionString))
            {
                // Returns the affected-row count that the provider reports.
                return connection.Execute(QueryString, Parameters);
            }
        }
        public int Execute(string QueryString, dynamic Parameters)
        {
            using (IDbConnection connection = new SqlConnection(this.ConnectionString))
            {
                return connection.Execute(QueryString, (object)Parameters);
            }
        }
    }
}
