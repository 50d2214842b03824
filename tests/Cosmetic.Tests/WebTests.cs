/*
 * Drives the running site over HTTP to check the rendered home page, the template cache and its
 * reset on restart, the WML page, and the wap.axd converter and its error cards. One test also
 * uses TempDatas directly. Tests that edit templates/header.tpl in the served copy always write
 * back the original content.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using Norvofen.Web;
using Xunit;

namespace Cosmetic.Tests
{
    /// <summary>
    /// Tests in one collection run one after another, so header.tpl edits by different tests never
    /// overlap.
    /// </summary>
    [Collection("shop")]
    public class WebTests
    {
        private readonly SiteFixture site;

        public WebTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// WebFolder starts the site if needed, and the write targets the copy being served, never
        /// the checkout.
        /// </summary>
        private void WriteHeader(string content)
        {
            File.WriteAllText(Path.Combine(site.WebFolder, "templates", "header.tpl"), content);
        }

        /// <summary>
        /// The first request fills the cache. A restart is what makes the edited template show,
        /// with ${year} rendered as the current year.
        /// </summary>
        [Fact]
        public void W1_GlobalAsaxSetsRules_AndRestartWebProcessDropsTheTemplateCache()
        {
            Assert.Contains("<div id=\"header\">化妆品商城</div>", site.Get("/Default.aspx"));
            WriteHeader("<div id=\"header\">new ${year}</div>");
            Restart();
            Assert.Contains("<div id=\"header\">new " + DateTime.Now.Year + "</div>", site.Get("/Default.aspx"));
            // Restores the original template, with its trailing newline, and restarts so later
            // tests see the normal header.
            WriteHeader("<div id=\"header\">${sitename}</div>\n");
            Restart();
        }

        /// <summary>
        /// The response is ignored because the site may be mid-restart. The 3 s pause lets it come
        /// back before the next request.
        /// </summary>
        private void Restart()
        {
            site.Get("/Default.aspx?restart=1");
            Thread.Sleep(3000);
        }

        [Fact]
        public void W2_PartialRenderedWithRulesFromCache_MissingPartialEmpty_PageTagsTransformed()
        {
            string page = site.Get("/Default.aspx");
            Assert.Contains("<div id=\"header\">化妆品商城</div>", page);
            Assert.Contains("<title>化妆品商城</title>", page);
            Assert.Contains("&copy; " + DateTime.Now.Year + " 化妆品商城", page);
            // Any unexpanded placeholder left in the page fails here.
            Assert.DoesNotContain("${", page);
            // Only whitespace may sit between the greeting and the footer, so the missing partial
            // must render as nothing.
            Assert.Matches("欢迎光临</p>\\s*<p id=\"footer\">", page);

            WriteHeader("<div id=\"header\">edited</div>");
            try
            {
                // Without a restart the old header still shows, so the template came from the
                // cache.
                Assert.Contains("<div id=\"header\">化妆品商城</div>", site.Get("/Default.aspx"));
            }
            finally
            {
                WriteHeader("<div id=\"header\">${sitename}</div>\n");
            }
        }

        [Fact]
        public void W3_TempDataKeepsValuesPerRequest_UnknownKeyThrows()
        {
            Assert.Contains("<p id=\"greeting\">欢迎光临</p>", site.Get("/Default.aspx"));
            TempDatas<string, object> data = new TempDatas<string, object>();
            data["a"] = 1;
            data["a"] = 2;
            // A second write to a key replaces the first value.
            Assert.Equal(2, data["a"]);
            Assert.Throws<ArgumentException>(() => data["b"]);
        }

        [Fact]
        public void W4_WapPageAnswersWithPrologueAndWmlContentType()
        {
            string contentType;
            string page = site.Get("/Wap.aspx", out contentType);
            // The XML prologue must be followed by a bare \r before the DOCTYPE, exactly as
            // written.
            Assert.StartsWith("<?xml version=\"1.0\"?>\r<!DOCTYPE wml PUBLIC \"-//WAPFORUM//DTD WML 1.1//EN\"", page);
            // StartsWith lets a charset parameter follow the type.
            Assert.StartsWith("text/vnd.Web.wml", contentType);
        }

        [Fact]
        public void W5_WapConvertPassesWmlThroughAndAnswersEachErrorWithItsCard()
        {
            string self = "127.0.0.1:" + SiteFixture.HttpPort;
            Assert.Contains("<p>hello wml</p>", site.Get("/wap.axd?Uri=" + self + "/hello.wml"));
            Assert.Contains("<p>手机版</p>", site.Get("/wap.axd?Uri=http://" + self + "/Wap.aspx&method=post"));
            Assert.Contains("不能请求到你的页面!", site.Get("/wap.axd"));
            // Default.aspx is an HTML page, not WML, so the converter answers with its
            // invalid-document card.
            Assert.Contains("该文档不是一个有效的移动网页文档!", site.Get("/wap.axd?Uri=" + self + "/Default.aspx"));
            string notFound = site.Get("/wap.axd?Uri=" + self + "/nothere.wml");
            Assert.Contains("您请求的网页不存在!", notFound);
            // The not-found card also shows the status code, 404 here.
            Assert.Contains("错误代码:404", notFound);

            // A page of an internal host (here another port of this machine) is not fetched.
            using (HttpListener inside = new HttpListener())
            {
                string address = "127.0.0.1:" + (SiteFixture.HttpPort + 1);
                inside.Prefixes.Add("http://" + address + "/");
                inside.Start();
                // The listener would answer with WML containing "inside". OnlyOnRanToCompletion
                // keeps the handler from running when the listener is disposed with no request.
                inside.GetContextAsync().ContinueWith(t =>
                {
                    byte[] body = Encoding.UTF8.GetBytes("<wml><card><p>inside</p></card></wml>");
                    t.Result.Response.ContentType = "text/vnd.wap.wml";
                    t.Result.Response.OutputStream.Write(body, 0, body.Length);
                    t.Result.Response.Close();
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
                string refused = site.Get("/wap.axd?Uri=" + address + "/");
                Assert.Contains("不能请求到你的页面!", refused);
                // The absence of "inside" shows the converter never fetched the page, not just
                // that it failed to render it.
                Assert.DoesNotContain("inside", refused);
            }
        }
    }
}
