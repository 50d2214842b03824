/*
 * Gives each Logic instance a data context created on first use from the Cosmetic connection
 * string, and an Update method that submits that context's pending changes; changes made through
 * one instance are saved only by Update on the same instance.
 */
using System;
using System.Configuration;
using Cosmetic.DataAccess;

namespace Cosmetic.Logic
{
    /// <summary>
    ///  LogicBase 类是各个 Logic 类的基类，可为各个 Logic 类提供基本功能
    /// </summary>
    public class  LogicBase
 
    {
        /// <summary>
        /// Null until m_CosmeticDC is first read, then created once and reused by this instance.
        /// </summary>
        private CosmeticORMDataContext theCosmeticDC;
        /// <summary>
        /// 提供对 CosmeticORMDataContext 的访问
        /// </summary>
        public CosmeticORMDataContext m_CosmeticDC
        {
            get
            {
                if (theCosmeticDC == null)
                {
                    theCosmeticDC = new CosmeticORMDataContext(ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString);
                }

                return theCosmeticDC;
            }
        }

        public void Update()
        {
            try
            {
                this.m_CosmeticDC.SubmitChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
