/*
 * Builds one command through chained calls and runs it through Run, which every Fetch and Execute
 * call goes through. Run chooses the connection, copies the stored parameters onto a new
 * DbCommand, opens the connection only when it owns it, and wraps provider failures in
 * SimpleSqlException. Fetch and FetchAll read through Read and ReadRows. FetchMultiple uses one
 * Map for each result set. Output values are read back from the stored DbParameter objects after
 * the run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using oSo.Attributes;
using oSo.Common;
using oSo.Exceptions;
using oSo.Mapping;
using oSo.Results;

namespace oSo
{
    /// <summary>
    /// One stored procedure or query, built up by chained calls and run by one of the Fetch or
    /// Execute calls. Without WithTransaction it opens and closes a connection of its own, so an
    /// ambient TransactionScope takes it in.
    /// </summary>
    public class SimpleCommand
    {
        private readonly ConnectionSettings settings;
        private readonly string commandText;
        private readonly CommandType commandType;
        /// <summary>
        /// The factory from the settings makes these parameters, so they fit the provider. They
        /// wait here until a run copies them into the command, and the same objects carry output
        /// values back.
        /// </summary>
        private readonly List<DbParameter> parameters = new List<DbParameter>();
        /// <summary>
        /// Each mapper returns object, so mappers of different row types can share one list. Value
        /// types come back boxed, and ReadRows casts them back.
        /// </summary>
        private readonly List<Func<DbDataReader, object>> mappers = new List<Func<DbDataReader, object>>();
        private DbTransaction transaction;

        internal SimpleCommand(ConnectionSettings settings, string commandText, CommandType commandType)
        {
            this.settings = settings;
            this.commandText = commandText;
            this.commandType = commandType;
        }

        public SimpleCommand AddParameter(string name, object value)
        {
            return AddParameter(name, value, ParameterDirection.Input, null, null);
        }

        public SimpleCommand AddParameter(string name, object value, DbType dbType)
        {
            return AddParameter(name, value, ParameterDirection.Input, dbType, null);
        }

        public SimpleCommand AddParameter(string name, object value, DbType dbType, int size)
        {
            return AddParameter(name, value, ParameterDirection.Input, dbType, size);
        }

        public SimpleCommand AddOutParameter(string name, DbType dbType)
        {
            return AddParameter(name, null, ParameterDirection.Output, dbType, null);
        }

        /// <summary>
        /// Maps each row to an object. Fetch and FetchAll use the first Map; FetchMultiple applies
        /// them in order, one to each result set.
        /// </summary>
        public SimpleCommand Map<T>(Func<DbDataReader, T> mapper)
        {
            // The wrapper boxes the result to object. The later cast in ReadRows must name the
            // same T, or it throws inside Run and comes out wrapped.
            mappers.Add(reader => mapper(reader));
            return this;
        }

        /// <summary>
        /// Runs the command on the transaction's connection, which stays open afterwards.
        /// </summary>
        public SimpleCommand WithTransaction(DbTransaction transaction)
        {
            this.transaction = transaction;
            return this;
        }

        /// <summary>
        /// The first row, or null when there is none.
        /// </summary>
        public T Fetch<T>()
        {
            OutputParameterCollection outputParameters;
            return Fetch<T>(out outputParameters);
        }

        /// <summary>
        /// The output parameters are read once the reader is closed, when the provider has set them.
        /// </summary>
        public T Fetch<T>(out OutputParameterCollection outputParameters)
        {
            // Reading at most one row leaves the rest unread. With no row, FirstOrDefault gives
            // default(T).
            var item = Read<T>(1).FirstOrDefault();
            outputParameters = new OutputParameterCollection();
            // Output, InputOutput and ReturnValue parameters all count. By now Read has disposed
            // the reader, so the provider has written their values.
            foreach (var parameter in parameters.Where(p => p.Direction != ParameterDirection.Input))
            {
                outputParameters.Add(new KeyValuePair<string, OutputParameter>(parameter.ParameterName, new OutputParameter(parameter.Value)));
            }
            return item;
        }

        public List<T> FetchAll<T>()
        {
            return Read<T>(int.MaxValue);
        }

        public DataSet FetchDataSet()
        {
            return Run(command =>
            {
                var dataSet = new DataSet();
                // The adapter fills one table for each result set, using the command that Run
                // prepared. Run disposes the connection after Fill returns.
                using (var adapter = settings.Factory.CreateDataAdapter())
                {
                    adapter.SelectCommand = command;
                    adapter.Fill(dataSet);
                }
                return dataSet;
            });
        }

        public MultiResult FetchMultiple()
        {
            return Run(command =>
            {
                var results = new List<List<object>>();
                using (var reader = command.ExecuteReader())
                {
                    foreach (var mapper in mappers)
                    {
                        // The first mapper reads the result set the reader starts on. Each later
                        // mapper first moves to the next set. When the sets run out, the loop
                        // stops, so there can be fewer lists than Maps. For example, three Maps on
                        // a query with two result sets give two lists, and no Map gives an empty
                        // MultiResult.
                        if (results.Count > 0 && !reader.NextResult())
                        {
                            break;
                        }
                        results.Add(ReadRows<object>(reader, mapper, int.MaxValue));
                    }
                }
                return new MultiResult(results);
            });
        }

        /// <summary>
        /// The number of rows affected.
        /// </summary>
        public int Execute()
        {
            return Run(command => command.ExecuteNonQuery());
        }

        /// <summary>
        /// Passes each readable property of the item as a parameter named "@" and its column name.
        /// </summary>
        public int Execute(object item)
        {
            // Each public readable instance property becomes an input parameter, and a null value
            // goes as DBNull. These parameters are added after any that were added before.
            foreach (var property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead)
                {
                    AddParameter("@" + ColumnAttribute.NameOf(property), property.GetValue(item, null));
                }
            }
            return Execute();
        }

        public T ExecuteScalar<T>()
        {
            // ExecuteScalar gives null when there is no row, so asking for an int returns 0. Other
            // values go through Convert.ChangeType unless they are already of T.
            return ValueConverter.To<T>(Run(command => command.ExecuteScalar()));
        }

        private SimpleCommand AddParameter(string name, object value, ParameterDirection direction, DbType? dbType, int? size)
        {
            var parameter = settings.Factory.CreateParameter();
            parameter.ParameterName = name;
            // A null value becomes DBNull.Value, the ADO.NET form of SQL NULL. Output parameters
            // start this way too.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            if (dbType.HasValue)
            {
                parameter.DbType = dbType.Value;
            }
            if (size.HasValue)
            {
                parameter.Size = size.Value;
            }
            parameters.Add(parameter);
            return this;
        }

        private List<T> Read<T>(int maxRows)
        {
            return Run(command =>
            {
                using (var reader = command.ExecuteReader())
                {
                    Func<DbDataReader, object> mapper = mappers.FirstOrDefault();
                    // With no Map, the ObjectMapper matches properties to this reader's columns
                    // once, and the lambda reuses it for every row.
                    if (mapper == null)
                    {
                        var objectMapper = new ObjectMapper<T>(reader);
                        mapper = row => objectMapper.Map(row);
                    }
                    return ReadRows<T>(reader, mapper, maxRows);
                }
            });
        }

        private static List<T> ReadRows<T>(DbDataReader reader, Func<DbDataReader, object> mapper, int maxRows)
        {
            var rows = new List<T>();
            // The count is checked before Read, so with maxRows 1 the reader never moves past the
            // row it keeps.
            while (rows.Count < maxRows && reader.Read())
            {
                rows.Add((T)mapper(reader));
            }
            return rows;
        }

        private TResult Run<TResult>(Func<DbCommand, TResult> action)
        {
            DbConnection connection = null;
            try
            {
                connection = transaction != null ? transaction.Connection : settings.CreateConnection();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = commandText;
                    command.CommandType = commandType;
                    command.Transaction = transaction;
                    command.Parameters.AddRange(parameters.ToArray());
                    if (transaction == null)
                    {
                        // A transaction's connection is already open, so only a connection owned
                        // here is opened, and only once the command is fully set up.
                        connection.Open();
                    }
                    return action(command);
                }
            }
            catch (Exception ex) when (!(ex is SimpleSqlException))
            {
                // The filter lets a SimpleSqlException pass unwrapped. Any other exception,
                // including a failure while creating the connection, becomes the InnerException.
                throw new SimpleSqlException("An error occured running " + commandText, ex);
            }
            finally
            {
                // A transaction's connection stays open for its owner. Only a connection made here
                // is disposed, which also closes it.
                if (transaction == null && connection != null)
                {
                    connection.Dispose();
                }
            }
        }
    }
}
