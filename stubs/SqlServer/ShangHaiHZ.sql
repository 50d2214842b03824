-- Stand-in for the warehouse database (catalog ShangHaiHZ): only what PurchaseManager uses.
-- CreateOrderNum reads 出货主表; CreateOrderInHZ calls P_Delivery (one row of 出货主表 per order handed over)
-- and CreateOrderDetailInHZ calls P_DeliveryList (one row of 出货明细表 per order line). T-SQL; batches are separated by GO lines.
CREATE TABLE [dbo].[出货主表] (
    [出货单号] nvarchar(50) NOT NULL,
    [CustomerCode] nvarchar(50),
    [CustomerName] nvarchar(100),
    [Phone] nvarchar(50),
    [Mobile] nvarchar(50),
    [Fax] nvarchar(50),
    [Post] nvarchar(50),
    [Addr1] nvarchar(200),
    [DeliveryDate] datetime,
    [MoneyType] nvarchar(50),
    [OperateMan] nvarchar(50),
    [TractMoney] decimal(18,2),
    [DiscountTotal] decimal(18,2),
    [CustomerType] nvarchar(50),
    [Remark] nvarchar(500),
    [DeliveryType] nvarchar(50),
    [Shop] nvarchar(50)
)
GO
CREATE TABLE [dbo].[出货明细表] (
    [出货单号] nvarchar(50) NOT NULL,
    [BarCode] nvarchar(50),
    [GoodsCode] nvarchar(50),
    [GoodsName] nvarchar(128),
    [JapanName] nvarchar(128),
    [DeliveryNumber] int,
    [DeliveryPrice] decimal(18,2),
    [DeliveryTotal] decimal(18,2),
    [Discount] decimal(18,2),
    [DiscountPrice] decimal(18,2),
    [DiscountTotal] decimal(18,2),
    [Leader] nvarchar(50),
    [Kc] nvarchar(50),
    [OperateDate] datetime,
    [OperateMan] nvarchar(50),
    [TractMoney] decimal(18,2),
    [GoodsType] nvarchar(50),
    [Size] nvarchar(50),
    [Color] nvarchar(50)
)
GO
CREATE PROCEDURE P_Delivery
    @DeliveryId nvarchar(50) OUTPUT, @CustomerCode nvarchar(50), @CustomerName nvarchar(100), @Phone nvarchar(50),
    @Mobile nvarchar(50), @Fax nvarchar(50), @Post nvarchar(50), @Addr1 nvarchar(200), @DeliveryDate datetime,
    @MoneyType nvarchar(50), @OperateMan nvarchar(50), @TractMoney decimal(18,2), @DiscountTotal decimal(18,2),
    @CustomerType nvarchar(50), @Remark nvarchar(500), @DeliveryType nvarchar(50), @Shop nvarchar(50)
AS
INSERT INTO [dbo].[出货主表] ([出货单号], [CustomerCode], [CustomerName], [Phone], [Mobile], [Fax], [Post], [Addr1], [DeliveryDate],
    [MoneyType], [OperateMan], [TractMoney], [DiscountTotal], [CustomerType], [Remark], [DeliveryType], [Shop])
VALUES (@DeliveryId, @CustomerCode, @CustomerName, @Phone, @Mobile, @Fax, @Post, @Addr1, @DeliveryDate,
    @MoneyType, @OperateMan, @TractMoney, @DiscountTotal, @CustomerType, @Remark, @DeliveryType, @Shop)
GO
CREATE PROCEDURE P_DeliveryList
    @ID nvarchar(50) OUTPUT, @DeliveryId nvarchar(50), @BarCode nvarchar(50), @GoodsCode nvarchar(50), @GoodsName nvarchar(128),
    @JapanName nvarchar(128), @DeliveryNumber int, @DeliveryPrice decimal(18,2), @DeliveryTotal decimal(18,2),
    @Discount decimal(18,2), @DiscountPrice decimal(18,2), @DiscountTotal decimal(18,2), @Leader nvarchar(50),
    @Kc nvarchar(50), @OperateDate datetime, @OperateMan nvarchar(50), @TractMoney decimal(18,2),
    @GoodsType nvarchar(50), @Size nvarchar(50), @Color nvarchar(50)
AS
INSERT INTO [dbo].[出货明细表] ([出货单号], [BarCode], [GoodsCode], [GoodsName], [JapanName], [DeliveryNumber], [DeliveryPrice],
    [DeliveryTotal], [Discount], [DiscountPrice], [DiscountTotal], [Leader], [Kc], [OperateDate], [OperateMan], [TractMoney],
    [GoodsType], [Size], [Color])
VALUES (@DeliveryId, @BarCode, @GoodsCode, @GoodsName, @JapanName, @DeliveryNumber, @DeliveryPrice,
    @DeliveryTotal, @Discount, @DiscountPrice, @DiscountTotal, @Leader, @Kc, @OperateDate, @OperateMan, @TractMoney,
    @GoodsType, @Size, @Color)
GO
