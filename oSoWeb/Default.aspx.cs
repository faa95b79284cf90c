/*
 * Binds EmployeeGridView to the list from EmployeeBLL.GetAllEmployees on every load, postbacks
 * included, so each request reads the employees again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace oSoWeb
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.EmployeeGridView.DataSource = EmployeeBLL.GetAllEmployees();
            this.EmployeeGridView.DataBind();
        }

    }
}
