/*
 * Plain address holder used as ComplexEmployee.Address. ToString gives one line; for example, City
 * "Reno" with the other fields null yields "Address Details::Address:, City:Reno, State:, Zip:".
 */
using System.Linq;
using System.Text;
using oSo.Attributes;

namespace oSoWeb.Model
{
    public class Address
    {
        public string Address1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }


        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("Address Details::")
                .AppendFormat("Address:{0}", this.Address1)
                .AppendFormat(", City:{0}", this.City)
                .AppendFormat(", State:{0}", this.State)
                .AppendFormat(", Zip:{0}", this.Zip);

            return sb.ToString();
        }

    }

}
