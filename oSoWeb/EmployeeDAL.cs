/*
 * Reads and writes employees through the SimpleDAL base, mostly by stored procedure, and turns
 * result rows into objects in three ways: FetchAll with no mapper, an inline Map lambda, and a
 * named mapper method. Every method catches SimpleSqlException only to rethrow it, and no other
 * exception type is caught, so all failures reach the caller unwrapped. The hand-written mappers
 * repeat the same column names (EmployeeFirstName, EmployeeCity, EmployeeZip and so on), so a
 * renamed column has to be changed in each of them and in the Column attribute on Employee.City.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using oSoWeb.Model;
using System.Data.Common;

using oSo;
using oSo.DAL;
using oSo.Exceptions;
using oSo.Results;


namespace oSoWeb
{
    public class EmployeeDAL : SimpleDAL
    {

        /// <summary>
        /// connectConfigName goes to SimpleDAL unchanged; EmployeeBLL passes "oSoDb".
        /// </summary>
        public EmployeeDAL(string connectConfigName)
            :base(connectConfigName)
            {}

        public List<Employee> GetEmployees()
        {
            List<Employee> employeeList = null;

            try
            {
                // No Map is given here, so FetchAll<Employee> builds each Employee itself; the
                // Column attribute on Employee.City covers the EmployeeCity column, which the
                // hand-written mappers read into City.
                employeeList = base.StoredProcedure("pGetAllEmployees")
                                   .FetchAll<Employee>();
            }
            catch (SimpleSqlException)
            {
                throw;
            }
        
            return employeeList;

        }
        public List<Employee> GetAllEmployeesInline()
        {
            List<Employee> employeeList = null;

            try
            {
                // Uses inline SQL instead of a procedure, and the Map lambda builds one Employee
                // from the current reader row. Convert.ToString turns a DBNull column into an
                // empty string, but a DBNull EmployeeID would make Convert.ToInt32 throw
                // InvalidCastException.
                employeeList = base.Query(@"SELECT EmployeeID
                                           , EmployeeFirstName
                                           , EmployeeLastName
                                           , EmployeeAddress
                                           , EmployeeCity
                                           , EmployeeState
                                           , EmployeeZip
                                           FROM Employee")
                                   .Map(reader => new Employee()
                                             {
                                                EmployeeId            = Convert.ToInt32(reader["EmployeeID"]),
                                                EmployeeFirstName     = Convert.ToString(reader["EmployeeFirstName"]),
                                                EmployeeLastName      = Convert.ToString(reader["EmployeeLastName"]),
                                                EmployeeAddress       = Convert.ToString(reader["EmployeeAddress"]),
                                                City                  = Convert.ToString(reader["EmployeeCity"]),
                                                EmployeeState         = Convert.ToString(reader["EmployeeState"]),
                                                EmployeeZip           = Convert.ToString(reader["EmployeeZip"])
                                             })
                               .FetchAll<Employee>();
            }
            catch (SimpleSqlException)
            {
                throw;
            }

            return employeeList;

        }

        public List<ComplexEmployee> GetComplexEmployees()
        {
            List<ComplexEmployee> employeeList = null;

            try
            {
                // Same procedure as GetEmployees, but ComplexEmployee nests the address columns in
                // an Address object, so the rows are mapped by hand. EmployeeID is not read,
                // because ComplexEmployee has no id.
                employeeList = base.StoredProcedure("pGetAllEmployees")
                                    .Map(reader => new ComplexEmployee()
                                    {
                                        EmployeeFirstName = Convert.ToString(reader["EmployeeFirstName"]),
                                        EmployeeLastName  = Convert.ToString(reader["EmployeeLastName"]),
                                        Address = new Address()
                                        {
                                            Address1           = Convert.ToString(reader["EmployeeAddress"]),
                                            City               = Convert.ToString(reader["EmployeeCity"]),
                                            State              = Convert.ToString(reader["EmployeeState"]),
                                            Zip                = Convert.ToString(reader["EmployeeZip"])
                                        }
                                    })
                                   .FetchAll<ComplexEmployee>();

            }
            catch (SimpleSqlException)
            {
                throw;
            }

            return employeeList;
        }

       
        public List<ComplexEmployee> GetComplexEmployeesMoreReadableMapper()
        {
            List<ComplexEmployee> employeeList = null;

            try
            {
                // Same result as GetComplexEmployees, with the lambda moved into
                // MapComplexEmployee and passed here as a method group.
                employeeList = base.StoredProcedure("pGetAllEmployees")
                                    .Map(MapComplexEmployee)
                                .FetchAll<ComplexEmployee>();

            }
            catch (SimpleSqlException)
            {
                throw;
            }

            return employeeList;
        }

        /// <summary>
        /// Builds one ComplexEmployee with a filled Address from the reader's current row. It reads
        /// only the six named columns, so any other columns in the procedure's result are ignored.
        /// </summary>
        private ComplexEmployee MapComplexEmployee(DbDataReader reader)
        {
            ComplexEmployee employee      = new ComplexEmployee();
            employee.EmployeeFirstName    = Convert.ToString(reader["EmployeeFirstName"]);
            employee.EmployeeLastName     = Convert.ToString(reader["EmployeeLastName"]);

            Address address = new Address();

            address.Address1 = Convert.ToString(reader["EmployeeAddress"]);
            address.City     = Convert.ToString(reader["EmployeeCity"]);
            address.State    = Convert.ToString(reader["EmployeeState"]);
            address.Zip      = Convert.ToString(reader["EmployeeZip"]);

            employee.Address = address;

            return employee;
        }
        public void SaveEmployee(Employee employee)
        {
            try
            {
               // The whole Employee is passed to Execute for pInsertEmployee, unlike
               // GetEmployeeID, which adds its one parameter by name.
               base.StoredProcedure("pInsertEmployee")
                       .Execute(employee);
            }
            catch (SimpleSqlException)
            {
                throw;
            }
        }

        public int GetEmployeeID(string employeeLastName)
        {
            try
            {
                // Looks up an id by last name through pGetEmployeeId and converts the scalar
                // result to int; which row wins when last names repeat is left to the procedure.
                return  base.StoredProcedure("pGetEmployeeId")
                            .AddParameter("@EmployeeLastName", employeeLastName)
                            .ExecuteScalar<int>();

            }
            catch (SimpleSqlException)
            {
                throw;
            }
        }


        /// <summary>
        /// Fetch takes an out OutputParameterCollection, which holds the output values next to the
        /// returned employee; those values are read only after the call.
        /// </summary>
        public Employee GetEmployeeFromStoredProcThatHasOutputParameters()
        {
            Employee employee = null;
            OutputParameterCollection outParams = null;
           
            try
            {
                // Calls the static oSo.SimpleSql entry point rather than the base class, with
                // @EmployeeID fixed at 1.
                employee = oSo.SimpleSql.StoredProcedure("GetOneEmployeeWithOutputs")
                                      .AddParameter("@EmployeeID", 1)
                                      .AddOutParameter("@EmployeeStartDateOutput", DbType.String)
                                      .AddOutParameter("@EmployeeAge", DbType.Int32)
                            .Fetch<Employee>(out outParams);
                
                // this give you a strongly typed value 
                DateTime employeeStartDate = outParams.GetValue("@EmployeeStartDateOutput").Fetch<DateTime>();

                // Reads by position, not by name, so reordering the AddOutParameter calls above
                // changes which value this returns.
                int employeeAge = outParams.GetValue(1).Fetch<int>();


            }
            catch (SimpleSqlException)
            {
                throw;
            }

            return employee;

        }


        public Employee GetEmployeeFromOtherDatabase(int employeeId)

        {
            Employee employee = null;

            try
            {
                // Also bypasses the base class, and passes a second name, "SomeWebConfigName",
                // with the procedure, so this call is not tied to the name given to this DAL's
                // constructor.
                employee = oSo.SimpleSql.StoredProcedure("pGetEmployeeById", "SomeWebConfigName")
                            .AddParameter("@EmployeeId", employeeId)
                            .Fetch<Employee>();
            }
            catch(SimpleSqlException)
            {
                throw;
            }


            return employee;

        }

    }
}
