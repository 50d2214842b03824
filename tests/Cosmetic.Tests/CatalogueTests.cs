using System;
using System.Linq;
using Cosmetic.DataEntity;
using Cosmetic.Logic;
using Xunit;

namespace Cosmetic.Tests
{
    [Collection("shop")]
    public class CatalogueTests
    {
        private readonly SiteFixture site;

        public CatalogueTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void C1_Categories_TopAndSecondLevel_NameChecks_ShownOnTheSite()
        {
            CategoryManager manager = new CategoryManager();
            manager.CheckTopCategory();
            Category product = manager.GetTopCategryByName(CategoryManager.ETopCategory.Product);
            Category face = manager.GetSecondCategoryByName("C1面部", CategoryManager.ETopCategory.Product);
            Assert.Equal(product.CategoryId, face.SupCategoryId);
            Assert.True(new CategoryManager().CheckContains(product, "C1面部"));
            Assert.True(new CategoryManager().IsExistTheName("C1面部"));
            Assert.Equal(16, new CategoryManager().GetAllTopCategory().Count);
            Assert.Contains(new CategoryManager().GetSubCateogoriesBySupCategory(product.CategoryId), c => c.Name == "C1面部");
            Assert.Null(new CategoryManager().GetCategoryById(Guid.NewGuid()));
            Assert.Contains("<li>Product</li>", site.Get("/Default.aspx"));
        }
    }
}
