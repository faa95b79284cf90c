/*
 * Flat employee row whose properties line up with the result columns; it is filled by
 * FetchAll<Employee> in GetEmployees or by the inline mapper. ToString lists every field except
 * EmployeeId.
 */
using System;
using System.Text;
using oSo.Attributes;

namespace oSoWeb.Model
{
    public class Employee
    {
        public Int32 EmployeeId { get; set; }
        public string EmployeeFirstName { get; set; }
        public string EmployeeLastName { get; set; }
        public string EmployeeAddress { get; set; }

        /// <summary>
        /// The property name differs from the EmployeeCity column, so the attribute names that
        /// column; the hand-written mappers read the same column into City.
        /// </summary>
        [Column("EmployeeCity")]
        public string City { get; set; }

        public string EmployeeState { get; set; }
        public string EmployeeZip { get; set; }


        public override string ToString()
        {
           StringBuilder sb = new StringBuilder("Employee Details::")
                .AppendFormat("FirstName:{0}", this.EmployeeFirstName)
                .AppendFormat(", LastName:{0}", this.EmployeeLastName)
                .AppendFormat(", Address:{0}", this.EmployeeAddress)
                .AppendFormat(", City:{0}", this.City)
                .AppendFormat(", State:{0}", this.EmployeeState)
                .AppendFormat(", Zip:{0}", this.EmployeeZip);

            return sb.ToString();
        }

    }


}
