-- The shop database (catalog Cosmetic): one table for each table the business layer reads or writes,
-- with the columns the code names. T-SQL; batches are separated by GO lines.
CREATE TABLE [dbo].[Category] (
    [CategoryId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Name] NVarChar(50) NOT NULL,
    [Index] Int NOT NULL,
    [SupCategoryId] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL,
    [count] Int NOT NULL
)
GO
CREATE TABLE [dbo].[newclass] (
    [CategoryId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Name] NVarChar(50) NOT NULL,
    [Index] Int NOT NULL,
    [SupCategoryId] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[Brand] (
    [BrandId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Name] NVarChar(50) NOT NULL,
    [EnglishName] NVarChar(50) NOT NULL,
    [ChineseName] NVarChar(50),
    [BrandAreaCategoryId] UniqueIdentifier NOT NULL
)
GO
CREATE TABLE [dbo].[ProductSeries] (
    [ProductSeriesId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Name] NVarChar(50) NOT NULL,
    [BrandId] UniqueIdentifier NOT NULL
)
GO
CREATE TABLE [dbo].[Product] (
    [ProductId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Name] NVarChar(50) NOT NULL,
    [PictureUrl] NVarChar(200) NOT NULL,
    [BrandId] UniqueIdentifier NOT NULL,
    [CreateUserId] UniqueIdentifier NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    [Description] NText NOT NULL DEFAULT '',
    [CreateTime] DateTime NOT NULL,
    [LastViewTime] DateTime NOT NULL DEFAULT (getdate()),
    [Views] Int NOT NULL DEFAULT 0,
    [Price] Decimal(18,2) NOT NULL,
    [ProductCategoryId] UniqueIdentifier NOT NULL,
    [ProductSeriesId] UniqueIdentifier NOT NULL,
    [Size] NVarChar(50) NOT NULL DEFAULT '',
    [PublishDate] DateTime NOT NULL DEFAULT (getdate()),
    [ProductCode] NVarChar(6),
    [Integral] Decimal(18,0),
    [coefficient] Decimal(18,1),
    [RecommendPicture1] NVarChar(200),
    [RecommendPicture2] NVarChar(200),
    [商品编号] NVarChar(6) NOT NULL DEFAULT '',
    [商品条形码] NVarChar(13) NOT NULL DEFAULT '',
    [商品名] NVarChar(128),
    [商品日文名] NVarChar(128),
    [商品规格] NVarChar(50),
    [标准价格] Money NOT NULL DEFAULT 0,
    [商品单位] NVarChar(10),
    [商品类别] NVarChar(5),
    [在库数量] Real NOT NULL DEFAULT 0,
    [仓库一在库量] Real NOT NULL DEFAULT 0,
    [仓库二在库量] Real NOT NULL DEFAULT 0,
    [备注] NVarChar(50),
    [操作时间] DateTime NOT NULL DEFAULT (getdate()),
    [状态] NVarChar(10) NOT NULL DEFAULT '',
    [最小订货单位] Int NOT NULL DEFAULT 0,
    [国际运费] Money,
    [最低库存量] Int,
    [商品类型] NVarChar(12) NOT NULL DEFAULT '',
    [Recommend] Bit,
    [RecommendTime] DateTime,
    [网络零售价] Money NOT NULL DEFAULT 0,
    [Focus] Bit,
    [Point] Bit,
    [商品档次] NVarChar(50),
    [weight] Int NOT NULL,
    [RecommendPicture3] NVarChar(200),
    [RecommendPicture4] NVarChar(200),
    [eprice] Decimal(18,2),
    [procontents] NVarChar(200),
    [counts] Int,
    [品牌] NVarChar(50),
    [类型] NVarChar(50),
    [功能] NVarChar(50)
)
GO
CREATE TABLE [dbo].[Tag] (
    [TagId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Name] NVarChar(50) NOT NULL,
    [TagCategoryId] UniqueIdentifier NOT NULL,
    [Counts] Int NOT NULL,
    [CreateTime] DateTime NOT NULL,
    [LastUseTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[Content] (
    [ContentId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [ContentCategoryId] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[Advertising] (
    [AdId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Page] NVarChar(50)
)
GO
CREATE TABLE [dbo].[Activity] (
    [ActivityId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [CategoryName] NVarChar(50),
    [Other] NVarChar(50),
    [StartDate] DateTime NOT NULL,
    [EndDate] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[SaleRatio] (
    [ratio] Decimal(18,2),
    [ratio1] Decimal(18,2)
)
GO
CREATE TABLE [dbo].[DiscountCard] (
    [Id] NVarChar(50) NOT NULL PRIMARY KEY,
    [UserId] UniqueIdentifier,
    [IsUsed] Bit NOT NULL
)
GO
CREATE TABLE [dbo].[provinces] (
    [provinceid] nvarchar(20) NOT NULL,
    [province] nvarchar(50) NOT NULL
)
GO
CREATE TABLE [dbo].[cities] (
    [cityid] nvarchar(20) NOT NULL,
    [city] nvarchar(50) NOT NULL,
    [provinceid] nvarchar(20) NOT NULL
)
GO
CREATE TABLE [dbo].[areas] (
    [areaid] nvarchar(20) NOT NULL,
    [area] nvarchar(50) NOT NULL,
    [cityid] nvarchar(20) NOT NULL
)
GO
INSERT INTO [dbo].[SaleRatio] ([ratio], [ratio1]) VALUES (1, 1)
GO
CREATE TABLE [dbo].[Blog] (
    [BlogId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [CategoryId] UniqueIdentifier NOT NULL,
    [BlogCategoryId] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[BlogComment] (
    [BlogCommentId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [BlogId] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[Forum] (
    [ForumId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Title] NVarChar(50) NOT NULL,
    [Index] Int NOT NULL
)
GO
CREATE TABLE [dbo].[ForumAdmin] (
    [ForumAdminId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [ForumId] UniqueIdentifier NOT NULL,
    [UserId] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[Topic] (
    [TopicId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [ForumId] UniqueIdentifier NOT NULL,
    [UserId] UniqueIdentifier NOT NULL,
    [TopicStateCategoryId] UniqueIdentifier NOT NULL,
    [Title] NVarChar(100) NOT NULL,
    [CreateTime] DateTime NOT NULL,
    [LastUpdateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[Post] (
    [PostId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [TopicId] UniqueIdentifier NOT NULL,
    [UserId] UniqueIdentifier NOT NULL,
    [Title] NVarChar(100) NOT NULL,
    [Content] NText,
    [CreateTime] DateTime NOT NULL,
    [LastUpdateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[article] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [classid] Int NOT NULL,
    [tilte] NVarChar(100),
    [contents] NText,
    [createTime] DateTime NOT NULL,
    [count] Int NOT NULL
)
GO
CREATE TABLE [dbo].[articleclass] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVarChar(50)
)
GO
CREATE TABLE [dbo].[help] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [classid] Int NOT NULL,
    [title] NVarChar(100),
    [contents] NText
)
GO
CREATE TABLE [dbo].[helpclass] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [classname] NVarChar(50)
)
GO
CREATE TABLE [dbo].[User] (
    [UserId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [UserName] NVarChar(50),
    [Email] NVarChar(100),
    [Birthday] DateTime,
    [NickName] NVarChar(50),
    [Password] NVarChar(50),
    [Points] Int,
    [Sex] NVarChar(10),
    [Level] NVarChar(50),
    [Referee] UniqueIdentifier,
    [Integral] Decimal(18,2),
    [Balance] Decimal(18,2),
    [MemberCard] NVarChar(50),
    [tel] NVarChar(50)
)
GO
CREATE TABLE [dbo].[UserRole] (
    [UserRoleId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [UserId] UniqueIdentifier NOT NULL,
    [RoleCategoryId] UniqueIdentifier NOT NULL
)
GO
CREATE TABLE [dbo].[xuser] (
    [id] UniqueIdentifier NOT NULL PRIMARY KEY,
    [name] NVarChar(50),
    [email] NVarChar(100),
    [mima] NVarChar(50),
    [jibie] NVarChar(50),
    [tel] NVarChar(50),
    [type] NVarChar(50),
    [time] DateTime NOT NULL,
    [vlause] NVarChar(50),
    [tuserid] UniqueIdentifier NOT NULL
)
GO
CREATE TABLE [dbo].[UserInfo] (
    [UserId] UniqueIdentifier NOT NULL,
    [Address] NVarChar(200)
)
GO
CREATE TABLE [dbo].[MemberRegulation] (
    [Level] NVarChar(50) NOT NULL PRIMARY KEY,
    [SingleInvestment] Int NOT NULL,
    [Months] Int NOT NULL,
    [AccumulateInvestment] Int NOT NULL,
    [KeepTime] Int NOT NULL,
    [DiscountRate] Float NOT NULL,
    [ActivityTimeStart] DateTime NOT NULL,
    [ActivityTimeEnd] DateTime NOT NULL,
    [Balance] Int NOT NULL,
    [other] Int NOT NULL
)
GO
CREATE TABLE [dbo].[UserIntegral] (
    [Integral] Int NOT NULL
)
GO
INSERT INTO [dbo].[UserIntegral] ([Integral]) VALUES (0)
GO
CREATE TABLE [dbo].[IntegralSetting] (
    [Id] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Integral] Decimal(18,2) NOT NULL,
    [Coefficient] Decimal(18,2) NOT NULL,
    [StartDate] DateTime NOT NULL,
    [EndDate] DateTime NOT NULL,
    [SupCategoryId] UniqueIdentifier NOT NULL,
    [CategoryId] UniqueIdentifier,
    [SubCategoryId] UniqueIdentifier
)
GO
CREATE TABLE [dbo].[cardnumber] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [cardnumbers] NVarChar(50),
    [Isuserd] Bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[numbers] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [number] NVarChar(50),
    [ynumber] NVarChar(50),
    [blances] Decimal(18,2),
    [blance] Decimal(18,2),
    [IsUsed] Bit NOT NULL,
    [userid] UniqueIdentifier NOT NULL,
    [ProductId] UniqueIdentifier
)
GO
CREATE TABLE [dbo].[infor] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [tel] NVarChar(50),
    [email] NVarChar(100)
)
GO
CREATE TABLE [dbo].[liuyan] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [useid] UniqueIdentifier NOT NULL,
    [contents] NVarChar(1000),
    [fucontents] NVarChar(1000),
    [creattime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[BusinessInfo] (
    [UserId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [BusinessNo] NVarChar(50)
)
GO
CREATE TABLE [dbo].[OffSale] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BusinessNo] NVarChar(50),
    [ProductLevel] NVarChar(50),
    [CreateTime] DateTime NOT NULL,
    [OffSalePrice] Decimal(18,2) NOT NULL,
    [DiscountPrice] Decimal(18,2) NOT NULL
)
GO
CREATE TABLE [dbo].[BottomAd] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200)
)
GO
INSERT INTO [dbo].[BottomAd] ([Id], [PicUrl], [Url]) VALUES (1, '', '')
GO
CREATE TABLE [dbo].[ElecSubscribe] (
    [Id] UniqueIdentifier NOT NULL PRIMARY KEY,
    [Email] NVarChar(100),
    [UserId] UniqueIdentifier,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[IndexAd01] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200)
)
GO
INSERT INTO [dbo].[IndexAd01] ([Id], [PicUrl], [Url]) VALUES (1, '', '')
GO
CREATE TABLE [dbo].[IndexAd02] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200)
)
GO
INSERT INTO [dbo].[IndexAd02] ([Id], [PicUrl], [Url]) VALUES (1, '', '')
GO
CREATE TABLE [dbo].[IndexAd03] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200)
)
GO
INSERT INTO [dbo].[IndexAd03] ([Id], [PicUrl], [Url]) VALUES (1, '', '')
GO
CREATE TABLE [dbo].[MonthlySaleImage] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [ProductId] UniqueIdentifier NOT NULL
)
GO
INSERT INTO [dbo].[MonthlySaleImage] ([Id], [PicUrl], [ProductId]) VALUES (1, '', '00000000-0000-0000-0000-000000000000')
GO
CREATE TABLE [dbo].[MonthlySales] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[PeltenoReferenceIssue] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200),
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[PlateExcellentCloth] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[PlateExcellentClothBigPic] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200),
    [IsLeftPositionPic] Bit NOT NULL,
    [IsRightPositionPic] Bit NOT NULL
)
GO
INSERT INTO [dbo].[PlateExcellentClothBigPic] ([Id], [PicUrl], [Url], [IsLeftPositionPic], [IsRightPositionPic]) VALUES (1, '', '', 0, 0)
GO
CREATE TABLE [dbo].[PlateExcellentClothPlaceHolder] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Link] NVarChar(200),
    [LinkAddress] NVarChar(200),
    [Sequence] Int NOT NULL,
    [Position] NVarChar(10),
    [IsPic] Bit NOT NULL
)
GO
CREATE TABLE [dbo].[PlateHouseHold] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[PlateHouseHoldBigPic] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200),
    [IsLeftPositionPic] Bit NOT NULL,
    [IsRightPositionPic] Bit NOT NULL
)
GO
INSERT INTO [dbo].[PlateHouseHoldBigPic] ([Id], [PicUrl], [Url], [IsLeftPositionPic], [IsRightPositionPic]) VALUES (1, '', '', 0, 0)
GO
CREATE TABLE [dbo].[PlateHouseHoldPlaceHolder] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Link] NVarChar(200),
    [LinkAddress] NVarChar(200),
    [Sequence] Int NOT NULL,
    [Position] NVarChar(10),
    [IsPic] Bit NOT NULL
)
GO
CREATE TABLE [dbo].[PlateJapaneseCosmetic] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[PlateJapaneseCosmeticBigPic] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200),
    [IsLeftPositionPic] Bit NOT NULL,
    [IsRightPositionPic] Bit NOT NULL
)
GO
INSERT INTO [dbo].[PlateJapaneseCosmeticBigPic] ([Id], [PicUrl], [Url], [IsLeftPositionPic], [IsRightPositionPic]) VALUES (1, '', '', 0, 0)
GO
CREATE TABLE [dbo].[PlateJapaneseCosmeticPlaceHolder] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Link] NVarChar(200),
    [LinkAddress] NVarChar(200),
    [Sequence] Int NOT NULL,
    [Position] NVarChar(10),
    [IsPic] Bit NOT NULL
)
GO
CREATE TABLE [dbo].[RecommandProductPic] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200)
)
GO
INSERT INTO [dbo].[RecommandProductPic] ([Id], [PicUrl], [Url]) VALUES (1, '', '')
GO
CREATE TABLE [dbo].[SpecialRegular] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [Url] NVarChar(200),
    [Sequence] Int NOT NULL
)
GO
INSERT INTO [dbo].[SpecialRegular] ([Id], [PicUrl], [Url], [Sequence]) VALUES (1, '', '', 1)
GO
CREATE TABLE [dbo].[TimeLimitedSale] (
    [Id] UniqueIdentifier NOT NULL DEFAULT (newid()) PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [Discount] Decimal(18,2) NOT NULL,
    [EndTime] DateTime NOT NULL,
    [Sequence] Int NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[WeeklySaleImage] (
    [Id] Int NOT NULL PRIMARY KEY,
    [PicUrl] NVarChar(200),
    [ProductId] UniqueIdentifier NOT NULL
)
GO
INSERT INTO [dbo].[WeeklySaleImage] ([Id], [PicUrl], [ProductId]) VALUES (1, '', '00000000-0000-0000-0000-000000000000')
GO
CREATE TABLE [dbo].[WeeklySales] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[fontprod] (
    [productid] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[jiuju] (
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[news] (
    [newid] UniqueIdentifier NOT NULL PRIMARY KEY,
    [title] NVarChar(100),
    [contents] NText,
    [newCategoryId] UniqueIdentifier NOT NULL,
    [classid] Int NOT NULL,
    [createTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[sanqian] (
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[wubai] (
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[yiqian] (
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[yiwan] (
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[youhui] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [number] NVarChar(50),
    [userid] UniqueIdentifier NOT NULL,
    [date] DateTime,
    [rate] Decimal(18,2)
)
GO
CREATE TABLE [dbo].[zheku] (
    [id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [namejibie] NVarChar(50),
    [rate] Decimal(18,2)
)
GO
CREATE TABLE [dbo].[Sale] (
    [ProductId] UniqueIdentifier NOT NULL,
    [CatetoryId] NVarChar(50),
    [Sequence] Int NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[SaleAndSearchAdvertisement] (
    [ID] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PictureSeat] NVarChar(50),
    [PicturePath] NVarChar(200),
    [other1] NVarChar(200),
    [other2] NVarChar(200)
)
GO
CREATE TABLE [dbo].[FirstCategory] (
    [ID] UniqueIdentifier NOT NULL PRIMARY KEY,
    [FirstCategoryID] NVarChar(50),
    [ImgPathF] NVarChar(200),
    [ImgPathS] NVarChar(200),
    [CategoryName] NVarChar(50),
    [Other] NVarChar(200),
    [Other2] NVarChar(200)
)
GO
CREATE TABLE [dbo].[ProductFit] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [FitCategoryId] UniqueIdentifier NOT NULL,
    [Score] Int NOT NULL
)
GO
CREATE TABLE [dbo].[ProductSize] (
    [GoodsCode] NVarChar(6),
    [Size] NVarChar(50)
)
GO
CREATE TABLE [dbo].[CommentTag] (
    [CommentId] UniqueIdentifier NOT NULL,
    [TagId] UniqueIdentifier NOT NULL,
    PRIMARY KEY ([CommentId], [TagId])
)
GO
CREATE TABLE [dbo].[ProductTag] (
    [ProductTagId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [TagId] UniqueIdentifier NOT NULL,
    [ProductId] UniqueIdentifier NOT NULL,
    [Counts] Int NOT NULL,
    [CreateTime] DateTime NOT NULL,
    [LastUseTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[NewArrivalProduct] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL
)
GO
CREATE TABLE [dbo].[RecommendProduct] (
    [RecommendProductId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [Recommend] Bit,
    [Focus] Bit,
    [Point] Bit
)
GO
CREATE TABLE [dbo].[FocusProduct] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier,
    [CreateTime] DateTime,
    [Sequence] Int
)
GO
CREATE TABLE [dbo].[GoodChoice] (
    [Id] UniqueIdentifier NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL,
    [Sequcnce] Int
)
GO
CREATE TABLE [dbo].[PointProduct] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [CashAmount] Decimal(18,2) NOT NULL,
    [Sequence] Int NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[Favorite] (
    [ProductId] UniqueIdentifier NOT NULL,
    [UserId] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[HotKeyWord] (
    [HotKeyWord] NVarChar(50) NOT NULL PRIMARY KEY,
    [CreateTime] DateTime NOT NULL,
    [ViewTimes] Int NOT NULL,
    [addressline] NVarChar(200)
)
GO
CREATE TABLE [dbo].[Postage] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [City] NVarChar(50),
    [Under500g] Decimal(18,2),
    [Increament] Decimal(18,2)
)
GO
CREATE TABLE [dbo].[OrderDetail] (
    [OrderDetailId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [OrderId] UniqueIdentifier NOT NULL,
    [ProductId] UniqueIdentifier NOT NULL,
    [Count] Int NOT NULL,
    [ProductCode] NVarChar(50),
    [Size] NVarChar(50),
    [PackageId] UniqueIdentifier
)
GO
CREATE VIEW [dbo].[ProductInfo] AS
SELECT [ProductId], [Name], [PictureUrl], [BrandId], [CreateUserId], [Description], [CreateTime], [LastViewTime], [Views], [Price], [ProductCategoryId], [ProductSeriesId], [Size], [PublishDate], [ProductCode], [Integral], [coefficient], [RecommendPicture1], [RecommendPicture2], [商品编号], [商品条形码], [商品名], [商品日文名], [商品规格], [标准价格], [商品单位], [商品类别], [在库数量], [仓库一在库量], [仓库二在库量], [备注], [操作时间], [状态], [最小订货单位], [国际运费], [最低库存量], [商品类型], [Recommend], [RecommendTime], [网络零售价], [Focus], [Point], [商品档次], [weight], [RecommendPicture3], [RecommendPicture4], [eprice], [procontents], [counts], [品牌], [类型], [功能]
FROM [dbo].[Product]
GO
CREATE TABLE [dbo].[Comment] (
    [CommentId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [ProductId] UniqueIdentifier NOT NULL,
    [UserId] UniqueIdentifier NOT NULL,
    [Content] NVarChar(1000),
    [Score] Int NOT NULL,
    [IsSample] Bit,
    [CreateTime] DateTime NOT NULL,
    [PurchaseChannelsCategoryId] UniqueIdentifier NOT NULL,
    [BigCategory] UniqueIdentifier NOT NULL,
    [Tag] NVarChar(200) DEFAULT ''
)
GO
CREATE TABLE [dbo].[PackageSales] (
    [Id] UniqueIdentifier NOT NULL PRIMARY KEY,
    [ProductId1] UniqueIdentifier NOT NULL,
    [ProductId2] UniqueIdentifier NOT NULL,
    [ProductId3] UniqueIdentifier NOT NULL,
    [CreateTime] DateTime NOT NULL,
    [CurrentPrice] Decimal(18,2) NOT NULL,
    [ViewTimes] Int NOT NULL
)
GO
CREATE TABLE [dbo].[Top50] (
    [ProductId] UniqueIdentifier NOT NULL,
    [CatetoryId] UniqueIdentifier NOT NULL,
    [Sequence] Int NOT NULL,
    [CreateTime] DateTime NOT NULL
)
GO
CREATE TABLE [dbo].[PriceSelect] (
    [ID] NVarChar(50) NOT NULL PRIMARY KEY,
    [priceF] NVarChar(50),
    [priceS] NVarChar(50),
    [Other] Int NOT NULL
)
GO
CREATE TABLE [dbo].[Order] (
    [OrderId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [UserId] UniqueIdentifier NOT NULL,
    [PayType] NVarChar(50),
    [CreateTime] DateTime NOT NULL,
    [OrderNum] NVarChar(50),
    [DeliveryType] NVarChar(50),
    [AddressId] UniqueIdentifier NOT NULL,
    [SendDate] DateTime,
    [State] NVarChar(50),
    [Remark] NVarChar(500),
    [DeliveryTime] NVarChar(50),
    [Price] Decimal(18,2) NOT NULL,
    [DeliveryUserName] NVarChar(50),
    [DeliveryAddress] NVarChar(200),
    [DeliveryPostCode] NVarChar(50),
    [DeliveryTel] NVarChar(50),
    [DeliveryCellPhone] NVarChar(50),
    [Valid] Bit,
    [Intergral] Decimal(18,2) NOT NULL,
    [DeliveryPrice] Decimal(18,2) NOT NULL,
    [IsBook] Bit NOT NULL,
    [UseIntegral] Decimal(18,2) NOT NULL,
    [UseCashCard] Decimal(18,2) NOT NULL,
    [UseDiscountCard] Decimal(18,2) NOT NULL,
    [UsedDiscountCardId] NVarChar(50),
    [UsedCashCardId] NVarChar(50),
    [adress1] NVarChar(100),
    [adress2] NVarChar(100),
    [adress3] NVarChar(100),
    [adress4] NVarChar(200),
    [tel2] NVarChar(50),
    [month] Int,
    [allprice] Decimal(18,2),
    [Year] Int,
    [CompleteTime] DateTime,
    [出货发送] Bit
)
GO
CREATE VIEW [dbo].[OrderInfo] AS
SELECT [UserId], [OrderNum], [CreateTime], [State], [出货发送], [Price] AS [总金额]
FROM [dbo].[Order]
GO
CREATE TABLE [dbo].[Address] (
    [AddressId] UniqueIdentifier NOT NULL PRIMARY KEY,
    [UserId] UniqueIdentifier NOT NULL,
    [Address] NVarChar(200),
    [Consignee] NVarChar(50),
    [Province] NVarChar(50),
    [City] NVarChar(50),
    [District] NVarChar(50),
    [Zip] NVarChar(50),
    [Phone] NVarChar(50),
    [Mobile] NVarChar(50),
    [Mark] Bit,
    [Area] NVarChar(50)
)
GO
CREATE TABLE [dbo].[ChinaCity] (
    [CityID] Int NOT NULL,
    [CityName] NVarChar(255),
    [CityPinYin] NVarChar(255),
    [CityPostCode] NVarChar(255),
    [CitySimple] NVarChar(255)
)
GO
CREATE TABLE [dbo].[CashCard] (
    [CardNum] NVarChar(50) NOT NULL PRIMARY KEY,
    [ValidateCode] NVarChar(50),
    [UserId] UniqueIdentifier,
    [balance] Decimal(18,2) NOT NULL,
    [IsUsed] Bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[CashCardUseLog] (
    [Id] Int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CardNum] NVarChar(50),
    [CreateTime] DateTime NOT NULL,
    [Balance] Decimal(18,2) NOT NULL,
    [OrderNum] NVarChar(50),
    [OrderId] UniqueIdentifier NOT NULL,
    [UserId] UniqueIdentifier NOT NULL,
    [UsedAmount] Decimal(18,2) NOT NULL
)
GO
