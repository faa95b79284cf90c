namespace oSoWeb
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.GridView EmployeeGridView;
    }
}
