<%@ Page Language="C#" Inherits="Norvofen.Web.Page" %>
<script runat="server">
    // The example page: a template partial, the page's own ${field} tags, and TempData.
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["restart"] != null) Norvofen.Web.Application.RestartWebProcess();
        TempData["greeting"] = "欢迎光临";
        Html.TransformPageTags();
    }
</script>
<html>
<head><title>${sitename}</title></head>
<body>
<% Html.RenderPartial("header"); %>
<p id="greeting"><%= TempData["greeting"] %></p>
<% Html.RenderPartial("missing"); %>
<p id="footer">&copy; ${year} ${sitename}</p>
</body>
</html>
