<%@ Page Language="C#" Inherits="Norvofen.Web.Page" %>
<%@ Import Namespace="Cosmetic.Logic" %>
<script runat="server">
    // The example page: a template partial, the page's own ${field} tags, TempData and the top categories.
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
<ul id="categories">
<% foreach (Cosmetic.DataEntity.Category category in new CategoryManager().GetAllTopCategory()) { %>
<li><%= HttpUtility.HtmlEncode(category.Name) %></li>
<% } %>
</ul>
<p id="greeting"><%= TempData["greeting"] %></p>
<% Html.RenderPartial("missing"); %>
<p id="footer">&copy; ${year} ${sitename}</p>
</body>
</html>
