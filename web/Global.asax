<%@ Application Language="C#" Inherits="Norvofen.Web.Application" %>
<script runat="server">
    // The site's start: the template rules that ${field} tags in templates/*.tpl and in page output are replaced by.
    protected void Application_Start(object sender, EventArgs e)
    {
        Norvofen.Web.Template template = new Norvofen.Web.Template();
        template.Rules["sitename"] = "化妆品商城";
        template.Rules["year"] = DateTime.Now.Year;
        Norvofen.Web.Application.Template = template;
        Norvofen.Web.Application.TemplateCacheTime = 10;
    }
</script>
