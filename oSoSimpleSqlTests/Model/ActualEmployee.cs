/*
 * A plain data holder for one employee row, with six string properties and no column attributes.
 * The tests fill it from data readers or hand it to Execute, and ToString lists all six after the
 * "Employee Details::" prefix.
 */
using System.Text;
using oSo.Attributes;

namespace oSoSimpleSqlTests.Model
{
  public class ActualEmployee
  {
    public string EmployeeFirstName { get; set; }
    public string EmployeeLastName { get; set; }
    public string EmployeeAddress { get; set; }
    public string EmployeeCity { get; set; }
    public string EmployeeState { get; set; }
    public string EmployeeZip { get; set; }

    public override string ToString()
    {
      var personInfo = new StringBuilder("Employee Details::");

      // A null property prints as nothing after its label, since AppendFormat formats a null
      // argument as an empty string.
      personInfo.AppendFormat("FirstName:{0}",EmployeeFirstName)
                .AppendFormat(", LastName:{0}",EmployeeLastName)
                .AppendFormat(", Address:{0}", EmployeeAddress)
                .AppendFormat(", City:{0}", EmployeeCity)
                .AppendFormat(", State:{0}", EmployeeState)
                .AppendFormat(", Zip:{0}", EmployeeZip);

      return personInfo.ToString();
    }
  }
}
