/*
 * Renders .tpl files from ~/templates and replaces their ${name} tags with values from
 * Application.Template.Rules. Rendered text is cached per path. TransformPageTags installs a
 * response filter that buffers all page output and applies the same tag replacement when the
 * response stream is closed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Caching;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Norvofen.Web
{
    public class PageAdapter
    {
        public PageAdapter(Page page)
        {
            this.page = page;
        }
        private Page page;

        public void RenderPartial(string partialPath)
        {
            // Slashes become underscores, so "news/top" is cached as "Template_news_top".
            string cachekey = "Template_" + partialPath.Replace("/", "_");
            object tplcache = HttpRuntime.Cache[cachekey];
            if (tplcache == null)
            {
                FileInfo fi = new FileInfo(HttpContext.Current.Server.MapPath("~/templates/" + partialPath + ".tpl"));
                string templateContent;
                // A missing template writes nothing and caches nothing, so the file is looked up
                // again on the next call.
                if (!fi.Exists) return;
                using (StreamReader sr = new StreamReader(fi.FullName))
                {
                    templateContent = sr.ReadToEnd();
                }
                TransformTemplateTags(ref templateContent);

                // Expires TemplateCacheTime minutes after insertion. TimeSpan.Zero means no
                // sliding expiration, so reads do not extend its life.
                HttpRuntime.Cache.Insert(cachekey, templateContent, null, DateTime.Now.AddMinutes(Application.TemplateCacheTime), TimeSpan.Zero);
               
                HttpContext.Current.Response.Write(templateContent);
            }
            else
                HttpContext.Current.Response.Write(tplcache.ToString());
        }
        private void TransformTemplateTags(ref string templateContent)
        {
            // Matches ${word} tags. The name may only contain letters, digits and underscores.
            string fieldName, fieldMask = @"\${(\w+)}";
            Regex reg = new Regex(fieldMask, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            foreach (Match m in reg.Matches(templateContent))
            {
                fieldName = Regex.Replace(m.Captures[0].Value, fieldMask, "$1");
                // The matches were found in the original text, so the first match of a repeated
                // name replaces every copy, and later matches of that name find nothing left to
                // replace.
                templateContent = Regex.Replace(templateContent, @"\${" + fieldName + @"}", Application.Template.Rules[fieldName].ToString());
            }
        }

        public void TransformPageTags()
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Filter = new PageTagsFilter(response.Filter, response.ContentEncoding, this);
        }

        /// <summary>
        /// Collects everything the page writes in memory, because tags can only be replaced once
        /// the whole text is known.
        /// </summary>
        private class PageTagsFilter : MemoryStream
        {
            private Stream output;
            private Encoding encoding;
            private PageAdapter adapter;

            public PageTagsFilter(Stream output, Encoding encoding, PageAdapter adapter)
            {
                this.output = output;
                this.encoding = encoding;
                this.adapter = adapter;
            }

            public override void Close()
            {
                // The buffer is decoded, transformed and re-encoded with the response's encoding,
                // and only then written to the wrapped stream.
                string pageContent = encoding.GetString(ToArray());
                adapter.TransformTemplateTags(ref pageContent);
                byte[] bytes = encoding.GetBytes(pageContent);
                output.Write(bytes, 0, bytes.Length);
                output.Close();
                base.Close();
            }
        }
    }
}
