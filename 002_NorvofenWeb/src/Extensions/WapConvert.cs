using System;
using System.Net;
using System.Web;
using System.Text.RegularExpressions;
using System.IO;

namespace Norvofen.Web.Extensions
{
    /// <summary>
    /// 标准的http请求,响应Uri请求的.
    /// </summary>
    /// <remarks>
    /// 无响应转发,无重定向机制,此模块请使用正版jQuery-Mobile处理页面请求!
    /// </remarks>
    public class WapConvert : IHttpHandler
    {
        #region IHttpHandler 成员

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/wml";
            string exeUri = context.Request.QueryString["Uri"];
            if (exeUri == null)
            {
                context.Response.Write("<wml><card=\"出错了-掌上资讯站\">不能请求到你的页面!<Br /><a href=\"http://wap.mobileinfo.example\">掌上资讯站</a></card></wml>");
                return;
            }
            string exeMethod = context.Request.QueryString["method"];
            if (!exeUri.StartsWith("http")) exeUri = "http://" + exeUri;
            WebRequest req = WebRequest.Create(exeUri);
           
            if (String.Compare("post", exeMethod, true) == 0)
            {
                req.Method = "Post";
            }
            try
            {
                WebResponse res = req.GetResponse();
                if (!res.ContentType.ToLower().Contains("wml"))
                {
                    context.Response.Write("<wml><card=\"出错了-掌上资讯站\">该文档不是一个有效的移动网页文档!<br /><a href=\"http://wap.mobileinfo.example\">掌上资讯站</a></card></wml>");
                    return;
                }

                using (StreamReader stdReader = new StreamReader(res.GetResponseStream()))
                {
                    context.Response.Write(stdReader.ReadToEnd());
                }
            }
            catch (WebException ex)
            {
                string errorCodeMsg = null;
                int? webErrorCode = null;
                string patternStr = @"(\D*)\((\d+)\)(\D*)";
                if (Regex.IsMatch(ex.Message, patternStr))
                {
                    webErrorCode = int.Parse(Regex.Replace(ex.Message, @"(\D*)\((\d+)\)(\D*)", "$2", RegexOptions.IgnoreCase));
                    switch (webErrorCode.GetValueOrDefault())
                    {
                        case 403:
                            errorCodeMsg = "远程服务器拒绝当前类型请求!";
                            break;
                        case 404:
                            errorCodeMsg = "您请求的网页不存在!";
                            break;
                        default:
                            errorCodeMsg = "对不起发生错误,请重试或联系管理员!";
                            break;
                    }
                }
                context.Response.Write("<wml><card title=\"出错了!\">"
                    + HttpUtility.HtmlEncode(errorCodeMsg ?? ex.Message)
                    + "<br />错误代码:" + (webErrorCode.HasValue ? webErrorCode.GetValueOrDefault() : 10583)
                    + "<br />出错网址:" + HttpUtility.HtmlEncode(exeUri)
                    + "<br /><a href=\"http://wap.mobileinfo.example\">掌上资讯站</a></card></wml>");
            }
        }
        #endregion
    }

}
