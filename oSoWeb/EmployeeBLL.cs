/*
 * Static layer between the page and one shared EmployeeDAL, which is built for the "oSoDb" name;
 * each method forwards to the matching DAL call and lets SimpleSqlException reach the caller.
 */
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;

using oSoWeb.Model;

namespace oSoWeb
{
    public static class EmployeeBLL
    {
        private static EmployeeDAL employeeDAL;

        /// <summary>
        /// Runs once, before the class is first used; if the EmployeeDAL constructor throws, every
        /// later access to this class fails with TypeInitializationException.
        /// </summary>
        static EmployeeBLL()
        {
          employeeDAL = new EmployeeDAL("oSoDb");
        }

        public static List<Employee> GetAllEmployees()
        {
            try
            {
               return employeeDAL.GetEmployees();
            }
            catch(oSo.Exceptions.SimpleSqlException)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        public static List<ComplexEmployee> GetAllComplexEmployees()
        {
            try
            {
               return employeeDAL.GetComplexEmployees();
            }
            catch (oSo.Exceptions.SimpleSqlException)
            {
                throw;
            }
        }

        public static void  SaveEmployee(Employee employee)
        {
            try
            {
              employeeDAL.SaveEmployee(employee);
            }
            catch (oSo.Exceptions.SimpleSqlException)
            {
                throw;
            }
        }
    }
}
