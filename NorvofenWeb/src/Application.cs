/*
 * Holds the shared Template whose rules fill template tags, the template cache lifetime in
 * minutes, and a restart that unloads the application domain.
 */
using System.Web;

namespace Norvofen.Web
{
    public abstract class Application:HttpApplication
    {
        public static Template Template;
        public static void RestartWebProcess()
        { 
            HttpRuntime.UnloadAppDomain(); 
        }
        public static int TemplateCacheTime=10;
        protected Application()
        {

        }
    }
}
