using System.Collections.Generic;

namespace Norvofen.Web
{
    /// <summary>
    /// 模板规则: 模板中的 ${field} 替换为 Rules[field]
    /// </summary>
    public class Template
    {
        public Dictionary<string, object> Rules = new Dictionary<string, object>();
    }
}
