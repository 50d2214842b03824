/*
 * Base pages for the site. Page exposes per-page TempData and a PageAdapter through Html. WapPage
 * prepends the WML prolog to the response and sets the WML content type.
 */
using System.Web;

namespace Norvofen.Web
{
    public  abstract class  Page:System.Web.UI.Page
    {
        /// <summary>
        /// BindEvents is virtual and called from the base constructor, so an override runs before
        /// the derived class's own constructor body.
        /// </summary>
        public Page()
        {
          
            BindEvents();
        }
        /// <summary>
        /// Created on first access and kept for this page instance only.
        /// </summary>
        private TempDatas<string, object> tempData;
        public TempDatas<string, object> TempData
        {
            get {
                if (tempData == null) tempData = new TempDatas<string, object>();
                return tempData; 
            }
        }
        public PageAdapter Html
        {
            // Each access builds a new adapter bound to this page.
            get { return new PageAdapter(this); }
        }
       
        protected virtual void BindEvents()
        { }
    }
      


    public class WapPage:Page
    {
        protected override void BindEvents()
        { 
            // The Load handler writes the XML declaration and WML doctype, so they come before
            // anything the page writes later.
            Page.Load+=(s, e) =>
            {  
                HttpContext.Current.Response.Write("<?xml version=\"1.0\"?>\r<!DOCTYPE wml PUBLIC \"-//WAPFORUM//DTD WML 1.1//EN\" \"http://www.wapforum.org/DTD/wml_1.1.xml\">\r");
            };
            Page.LoadComplete += (s, e) =>
             {
                 HttpContext.Current.Response.ContentType = "text/vnd.Web.wml";
             };
            Page.PreRender += (s, e) =>
            { 
            };
        }
    }
}
