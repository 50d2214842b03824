/*
 * A caller builds the context from a connection string, reads a table property such as Products,
 * and composes a query on the returned Table<T>; the query runs only when it is enumerated. Every
 * property is the same one-line GetTable<T> call, which finds its table through the Table and
 * Column attributes on the entity class via the shared attribute mapping source. Rows inserted,
 * deleted or edited through one instance are held by that instance and reach the database only
 * when SubmitChanges is called on it.
 */
namespace Cosmetic.DataAccess
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using Cosmetic.DataEntity;

    /// <summary>
    /// The shop database (connection string CosmeticConnectionString) for LINQ to SQL: one table
    /// property for each name the business layer reads, mapped by the entities' attributes.
    /// </summary>
    public class CosmeticORMDataContext : DataContext
    {
        /// <summary>
        /// Static so that every context shares one AttributeMappingSource, letting the mapping read
        /// from the entity attributes be built once and reused rather than rebuilt for each new
        /// context.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Passes the string straight to DataContext, which accepts a connection string, a server
        /// name or a database file path. No connection is opened here; one is opened when a query
        /// runs or changes are submitted.
        /// </summary>
        public CosmeticORMDataContext(string connection)
            : base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Holds no field of its own: each read calls GetTable&lt;T&gt;, which fails if the type
        /// has no Table attribute. A new table is exposed by mapping its entity class first and
        /// then adding one more property of this shape.
        /// </summary>
        public Table<ChinaCity> ChinaCities
        {
            get { return this.GetTable<ChinaCity>(); }
        }

        public Table<ProductInfo> ProductInfos
        {
            get { return this.GetTable<ProductInfo>(); }
        }

        /// <summary>
        /// Category rows form a tree through SupCategoryId, and Blog.BlogCategory also reads from
        /// this table by joining on CategoryId.
        /// </summary>
        public Table<Category> Categories
        {
            get { return this.GetTable<Category>(); }
        }

        /// <summary>
        /// The property shares its name with the entity type newclass. In the getter the type
        /// argument still resolves to the type, because a type-argument position looks only for
        /// types. The same holds for xuser, cardnumber, numbers, infor, liuyan and the other
        /// same-named pairs below.
        /// </summary>
        public Table<newclass> newclass
        {
            get { return this.GetTable<newclass>(); }
        }

        /// <summary>
        /// Each Brand carries an EntitySet of its ProductSeries. Enumerating one brand's
        /// ProductSeries sends its own query against the ProductSeries table unless the series were
        /// loaded together with the brand.
        /// </summary>
        public Table<Brand> Brands
        {
            get { return this.GetTable<Brand>(); }
        }

        /// <summary>
        /// This is the whole ProductSeries table. Brand.ProductSeries, of the same name, holds only
        /// the series whose BrandId equals that brand's BrandId.
        /// </summary>
        public Table<ProductSeries> ProductSeries
        {
            get { return this.GetTable<ProductSeries>(); }
        }

        public Table<Product> Products
        {
            get { return this.GetTable<Product>(); }
        }

        public Table<Tag> Tags
        {
            get { return this.GetTable<Tag>(); }
        }

        public Table<Content> Contents
        {
            get { return this.GetTable<Content>(); }
        }

        public Table<Advertising> Advertisings
        {
            get { return this.GetTable<Advertising>(); }
        }

        public Table<Activity> Activities
        {
            get { return this.GetTable<Activity>(); }
        }

        public Table<SaleRatio> SaleRatios
        {
            get { return this.GetTable<SaleRatio>(); }
        }

        public Table<DiscountCard> DiscountCards
        {
            get { return this.GetTable<DiscountCard>(); }
        }

        public Table<User> Users
        {
            get { return this.GetTable<User>(); }
        }

        public Table<UserRole> UserRoles
        {
            get { return this.GetTable<UserRole>(); }
        }

        public Table<xuser> xuser
        {
            get { return this.GetTable<xuser>(); }
        }

        public Table<IntegralSetting> IntegralSettings
        {
            get { return this.GetTable<IntegralSetting>(); }
        }

        public Table<cardnumber> cardnumber
        {
            get { return this.GetTable<cardnumber>(); }
        }

        public Table<numbers> numbers
        {
            get { return this.GetTable<numbers>(); }
        }

        public Table<infor> infor
        {
            get { return this.GetTable<infor>(); }
        }

        public Table<liuyan> liuyan
        {
            get { return this.GetTable<liuyan>(); }
        }

        /// <summary>
        /// BusinessInfo is keyed by UserId, so filtering this table on one user yields at most one
        /// row.
        /// </summary>
        public Table<BusinessInfo> BusinessInfos
        {
            get { return this.GetTable<BusinessInfo>(); }
        }

        public Table<OffSale> OffSales
        {
            get { return this.GetTable<OffSale>(); }
        }

        public Table<Blog> Blogs
        {
            get { return this.GetTable<Blog>(); }
        }

        /// <summary>
        /// BlogComment declares no association to Blog, so a blog's comments are fetched by
        /// filtering this table on BlogId rather than through a property on Blog.
        /// </summary>
        public Table<BlogComment> BlogComments
        {
            get { return this.GetTable<BlogComment>(); }
        }

        public Table<Forum> Forums
        {
            get { return this.GetTable<Forum>(); }
        }

        public Table<ForumAdmin> ForumAdmins
        {
            get { return this.GetTable<ForumAdmin>(); }
        }

        public Table<Topic> Topics
        {
            get { return this.GetTable<Topic>(); }
        }

        public Table<Post> Posts
        {
            get { return this.GetTable<Post>(); }
        }

        public Table<article> article
        {
            get { return this.GetTable<article>(); }
        }

        public Table<articleclass> articleclass
        {
            get { return this.GetTable<articleclass>(); }
        }

        public Table<help> help
        {
            get { return this.GetTable<help>(); }
        }

        public Table<helpclass> helpclass
        {
            get { return this.GetTable<helpclass>(); }
        }

        public Table<BottomAd> BottomAds
        {
            get { return this.GetTable<BottomAd>(); }
        }

        public Table<ElecSubscribe> ElecSubscribes
        {
            get { return this.GetTable<ElecSubscribe>(); }
        }

        public Table<IndexAd01> IndexAd01s
        {
            get { return this.GetTable<IndexAd01>(); }
        }

        public Table<IndexAd02> IndexAd02s
        {
            get { return this.GetTable<IndexAd02>(); }
        }

        public Table<IndexAd03> IndexAd03s
        {
            get { return this.GetTable<IndexAd03>(); }
        }

        public Table<MonthlySaleImage> MonthlySaleImages
        {
            get { return this.GetTable<MonthlySaleImage>(); }
        }

        public Table<MonthlySales> MonthlySales
        {
            get { return this.GetTable<MonthlySales>(); }
        }

        public Table<PeltenoReferenceIssue> PeltenoReferenceIssues
        {
            get { return this.GetTable<PeltenoReferenceIssue>(); }
        }

        public Table<PlateExcellentCloth> PlateExcellentCloths
        {
            get { return this.GetTable<PlateExcellentCloth>(); }
        }

        public Table<PlateExcellentClothBigPic> PlateExcellentClothBigPics
        {
            get { return this.GetTable<PlateExcellentClothBigPic>(); }
        }

        public Table<PlateExcellentClothPlaceHolder> PlateExcellentClothPlaceHolders
        {
            get { return this.GetTable<PlateExcellentClothPlaceHolder>(); }
        }

        public Table<PlateHouseHold> PlateHouseHolds
        {
            get { return this.GetTable<PlateHouseHold>(); }
        }

        public Table<PlateHouseHoldBigPic> PlateHouseHoldBigPics
        {
            get { return this.GetTable<PlateHouseHoldBigPic>(); }
        }

        public Table<PlateHouseHoldPlaceHolder> PlateHouseHoldPlaceHolders
        {
            get { return this.GetTable<PlateHouseHoldPlaceHolder>(); }
        }

        public Table<PlateJapaneseCosmetic> PlateJapaneseCosmetics
        {
            get { return this.GetTable<PlateJapaneseCosmetic>(); }
        }

        public Table<PlateJapaneseCosmeticBigPic> PlateJapaneseCosmeticBigPics
        {
            get { return this.GetTable<PlateJapaneseCosmeticBigPic>(); }
        }

        public Table<PlateJapaneseCosmeticPlaceHolder> PlateJapaneseCosmeticPlaceHolders
        {
            get { return this.GetTable<PlateJapaneseCosmeticPlaceHolder>(); }
        }

        public Table<RecommandProductPic> RecommandProductPics
        {
            get { return this.GetTable<RecommandProductPic>(); }
        }

        public Table<Sale> Sales
        {
            get { return this.GetTable<Sale>(); }
        }

        public Table<SpecialRegular> SpecialRegulars
        {
            get { return this.GetTable<SpecialRegular>(); }
        }

        public Table<TimeLimitedSale> TimeLimitedSales
        {
            get { return this.GetTable<TimeLimitedSale>(); }
        }

        public Table<WeeklySaleImage> WeeklySaleImages
        {
            get { return this.GetTable<WeeklySaleImage>(); }
        }

        public Table<WeeklySales> WeeklySales
        {
            get { return this.GetTable<WeeklySales>(); }
        }

        public Table<fontprod> fontprod
        {
            get { return this.GetTable<fontprod>(); }
        }

        public Table<jiuju> jiuju
        {
            get { return this.GetTable<jiuju>(); }
        }

        public Table<news> news
        {
            get { return this.GetTable<news>(); }
        }

        public Table<sanqian> sanqian
        {
            get { return this.GetTable<sanqian>(); }
        }

        public Table<wubai> wubai
        {
            get { return this.GetTable<wubai>(); }
        }

        public Table<yiqian> yiqian
        {
            get { return this.GetTable<yiqian>(); }
        }

        public Table<yiwan> yiwan
        {
            get { return this.GetTable<yiwan>(); }
        }

        public Table<youhui> youhui
        {
            get { return this.GetTable<youhui>(); }
        }

        public Table<zheku> zheku
        {
            get { return this.GetTable<zheku>(); }
        }

        public Table<ProductFit> ProductFits
        {
            get { return this.GetTable<ProductFit>(); }
        }

        public Table<ProductSize> ProductSizes
        {
            get { return this.GetTable<ProductSize>(); }
        }

        public Table<CommentTag> CommentTags
        {
            get { return this.GetTable<CommentTag>(); }
        }

        public Table<ProductTag> ProductTags
        {
            get { return this.GetTable<ProductTag>(); }
        }

        public Table<NewArrivalProduct> NewArrivalProducts
        {
            get { return this.GetTable<NewArrivalProduct>(); }
        }

        public Table<RecommendProduct> RecommendProducts
        {
            get { return this.GetTable<RecommendProduct>(); }
        }

        public Table<FocusProduct> FocusProducts
        {
            get { return this.GetTable<FocusProduct>(); }
        }

        public Table<GoodChoice> GoodChoices
        {
            get { return this.GetTable<GoodChoice>(); }
        }

        public Table<PointProduct> PointProducts
        {
            get { return this.GetTable<PointProduct>(); }
        }

        public Table<Favorite> Favorites
        {
            get { return this.GetTable<Favorite>(); }
        }

        public Table<HotKeyWord> HotKeyWord
        {
            get { return this.GetTable<HotKeyWord>(); }
        }

        public Table<Postage> Postages
        {
            get { return this.GetTable<Postage>(); }
        }

        public Table<Comment> Comments
        {
            get { return this.GetTable<Comment>(); }
        }

        public Table<PackageSale> PackageSales
        {
            get { return this.GetTable<PackageSale>(); }
        }

        public Table<Order> Orders
        {
            get { return this.GetTable<Order>(); }
        }

        public Table<OrderDetail> OrderDetails
        {
            get { return this.GetTable<OrderDetail>(); }
        }

        public Table<OrderInfo> OrderInfos
        {
            get { return this.GetTable<OrderInfo>(); }
        }

        /// <summary>
        /// Address declares no association to a user, so one user's addresses come from filtering
        /// this table on UserId.
        /// </summary>
        public Table<Address> Address
        {
            get { return this.GetTable<Address>(); }
        }

        /// <summary>
        /// Changing a card's balance here and inserting a CashCardUseLogs row in the same
        /// SubmitChanges call sends both in one transaction, so either both are saved or neither
        /// is. Submitting them in two separate calls gives up that pairing.
        /// </summary>
        public Table<CashCard> CashCard
        {
            get { return this.GetTable<CashCard>(); }
        }

        /// <summary>
        /// The database assigns Id on each new log row and copies it back during SubmitChanges.
        /// Until the submit, Id keeps its prior value, which is zero for a newly created object.
        /// </summary>
        public Table<CashCardUseLog> CashCardUseLogs
        {
            get { return this.GetTable<CashCardUseLog>(); }
        }
    }
}
