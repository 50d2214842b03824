using System;
using System.Net;
using System.Web;
using System.Text.RegularExpressions;
using System.IO;
using System.Net.Sockets;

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
        /// <summary>The card for a request whose page can't be fetched (no address, or one that is not fetched).</summary>
        private const string NoPageCard = "<wml><card=\"出错了-掌上资讯站\">不能请求到你的页面!<Br /><a href=\"http://wap.mobileinfo.example\">掌上资讯站</a></card></wml>";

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
                context.Response.Write(NoPageCard);
                return;
            }
            string exeMethod = context.Request.QueryString["method"];
            if (!exeUri.StartsWith("http")) exeUri = "http://" + exeUri;
            Uri target;
            // A malformed address, another scheme, or a host of this machine's or a private network (other than
            // this site itself) is not fetched: it gets the same card as a missing address.
            if (!Uri.TryCreate(exeUri, UriKind.Absolute, out target) || (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps)
                || IsInternal(target, context.Request))
            {
                context.Response.Write(NoPageCard);
                return;
            }
            WebRequest req = WebRequest.Create(target);
            // Redirects are not followed (see remarks), so a redirect can't lead to an internal host either.
            ((HttpWebRequest)req).AllowAutoRedirect = false;
           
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
                    res.Close();
                    return;
                }

                using (StreamReader stdReader = new StreamReader(res.GetResponseStream()))
                {
                    context.Response.Write(stdReader.ReadToEnd());
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null) ex.Response.Close();
                string errorCodeMsg = null;
                int? webErrorCode = null;
                string patternStr = @"(\D*)\((\d+)\)(\D*)";
                if (Regex.IsMatch(ex.Message, patternStr))
                {
                    webErrorCode = int.Parse(Regex.Replace(ex.Message, patternStr, "$2", RegexOptions.IgnoreCase));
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

        /// <summary>
        /// Whether the host resolves to a loopback, private, link-local or unspecified address; this site's own
        /// address and port (the server's local ones, not the Host header) don't count.
        /// </summary>
        private static bool IsInternal(Uri target, HttpRequest request)
        {
            IPAddress[] addresses;
            try
            {
                addresses = Dns.GetHostAddresses(target.DnsSafeHost);
            }
            catch (SocketException)
            {
                return false; // an unknown host fails in the request itself, with its error card
            }
            foreach (IPAddress address in addresses)
            {
                IPAddress ip = address.IsIPv4MappedToIPv6 ? address.MapToIPv4() : address;
                if (target.Port.ToString() == request.ServerVariables["SERVER_PORT"] && ip.ToString() == request.ServerVariables["LOCAL_ADDR"]) continue;
                byte[] b = ip.GetAddressBytes();
                if (IPAddress.IsLoopback(ip) || ip.IsIPv6LinkLocal || ip.IsIPv6SiteLocal || ip.Equals(IPAddress.IPv6Any) || (b.Length == 16 && (b[0] & 0xfe) == 0xfc)
                    || (b.Length == 4 && (b[0] == 0 || b[0] == 10 || (b[0] == 172 && (b[1] & 0xf0) == 16) || (b[0] == 192 && b[1] == 168)
                        || (b[0] == 169 && b[1] == 254) || (b[0] == 100 && (b[1] & 0xc0) == 64))))
                    return true;
            }
            return false;
        }
    }

}
