/*
 * Employee name with a nested Address, built by the hand-written DAL mappers. ToString appends
 * Address.ToString(), so it throws NullReferenceException when Address is unset; both mappers
 * always assign one.
 */
using System.Text;
using oSo.Attributes;

namespace oSoWeb.Model
{
    public class ComplexEmployee
    {
        public string EmployeeFirstName { get; set; }
        public string EmployeeLastName { get; set; }


        public Address Address { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("Employee Details::")
                .AppendFormat("FirstName:{0}", this.EmployeeFirstName)
                .AppendFormat(", LastName:{0}", this.EmployeeLastName)
                .AppendFormat(", Address:{0}", this.Address.ToString());
                             

            return sb.ToString();
        }
    }

}
