/*
 * Stores picture-and-link records for ad slots, subscriptions and list-page layout through LINQ to
 * SQL. Every method works on the m_CosmeticDC data context inherited from LogicBase. Reads query a
 * table and return entities or lists. Writes change tracked entities or queue inserts and deletes,
 * then call SubmitChanges at once. Single-slot tables are read with First, so they need at least
 * one row, and rows chosen by Id use Single, so the Id must match exactly one row. Placeholder ads
 * share one table per page section and are told apart by a Position of TOP, LEFT or RIGHT, ordered
 * by Sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Data;
using System.Data.Linq.SqlClient;
using Cosmetic.Logic;

namespace Cosmetic.Logic
{
    /// <summary>
    /// Declares no fields of its own, so all state lives in the inherited context. Changes queued
    /// by one method stay pending on that shared context, and the next SubmitChanges from any
    /// method of the same instance writes them together.
    /// </summary>
    public class AdvertiseManager : LogicBase
    {
        #region Index Manager

        #region IndexAd01

        /// <summary>
        /// 获取首页Ad01
        /// </summary>
        /// <returns></returns>
        public IndexAd01 GetIndexAd01()
        {
            // First throws InvalidOperationException when IndexAd01s is empty, so this slot needs
            // a row already in the table. The query has no ordering, so with several rows the
            // database decides which one comes back.
            return m_CosmeticDC.IndexAd01s.First();
        }

        /// <summary>
        /// 更新首页Ad01
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void UpdateIndexAd01(string PicUrl, string Url)
        {
            // Loads the same row GetIndexAd01 returns and overwrites both fields in place. Nothing
            // is inserted, so an empty table makes this throw instead of creating the slot.
            IndexAd01 theAdItem = m_CosmeticDC.IndexAd01s.First();
            theAdItem.PicUrl = PicUrl;
            theAdItem.Url = Url;
            // SubmitChanges turns the changed properties of the tracked entity into an UPDATE;
            // until it runs, the new values exist only in memory.
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region IndexAd02

        /// <summary>
        /// 获取首页Ad02
        /// </summary>
        /// <returns></returns>
        public IndexAd02 GetIndexAd02()
        {
            // Same single-row pattern as Ad01: First on IndexAd02s, which throws when the table
            // has no row.
            return m_CosmeticDC.IndexAd02s.First();
        }

        /// <summary>
        /// 更新首页Ad02
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void UpdateIndexAd02(string PicUrl, string Url)
        {
            // Edits in place the row GetIndexAd02 returns; the arguments are stored as given, with
            // no checks in this method.
            IndexAd02 theAdItem = m_CosmeticDC.IndexAd02s.First();
            theAdItem.PicUrl = PicUrl;
            theAdItem.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region IndexAd03
        /// <summary>
        /// 获取首页Ad03
        /// </summary>
        /// <returns></returns>
        public IndexAd03 GetIndexAd03()
        {
            // Single-row read like the other index slots; an empty IndexAd03s table throws.
            return m_CosmeticDC.IndexAd03s.First();
        }

        /// <summary>
        /// 更新首页Ad03
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void UpdateIndexAd03(string PicUrl, string Url)
        {
            // Overwrites PicUrl and Url on the first IndexAd03 row and saves; no row is ever
            // created here.
            IndexAd03 theAdItem = m_CosmeticDC.IndexAd03s.First();
            theAdItem.PicUrl = PicUrl;
            theAdItem.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }
        #endregion

        #endregion

        #region SubScribe Manager

        /// <summary>
        /// 新增订阅电子杂志信息
        /// </summary>
        /// <param name="aEmail"></param>
        /// <param name="aUserId"></param>
        public void NewSubScribe(string aEmail, string aUserId)
        {
            // The catch adds no handling: the bare throw passes any failure from Guid parsing or
            // SubmitChanges to the caller with its original stack trace.
            try
            {
                ElecSubscribe theElecSubscribe = new ElecSubscribe();
                // The key is generated in code for each call, and nothing here looks for an
                // existing row with the same email, so repeated calls try to add repeated rows.
                theElecSubscribe.Id = Guid.NewGuid();
                // DateTime.Now is the server's local time. GetSubScribe sorts on this value,
                // newest first.
                theElecSubscribe.CreateTime = DateTime.Now;
                theElecSubscribe.Email = aEmail;
                // Only the empty string means no user, and UserId is then left unset, which
                // GetSubScribe reports as not registered. A null aUserId passes this test, and new
                // Guid(null) throws ArgumentNullException. Any other text that is not a Guid
                // throws FormatException before the row is queued.
                if (aUserId != "")
                {
                    theElecSubscribe.UserId = new Guid(aUserId);
                }
                // InsertOnSubmit only queues the new row; it reaches the table at the
                // SubmitChanges that follows.
                m_CosmeticDC.ElecSubscribes.InsertOnSubmit(theElecSubscribe);
                m_CosmeticDC.SubmitChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 获得所有订阅电子杂志信息
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerable GetSubScribe()
        {
            // Projects each subscription into an anonymous object, sorted by CreateTime
            // descending, and ToList runs the query here rather than when the caller enumerates.
            var theSub = (from es in m_CosmeticDC.ElecSubscribes
                          orderby es.CreateTime descending
                          select new
                          {
                              // The result is typed as non-generic IEnumerable because the
                              // anonymous type cannot be named outside this method, so callers
                              // reach Email, CreateTime and IsRegistered by name. IsRegistered is
                              // true exactly when UserId holds a value; for example, a row saved
                              // by NewSubScribe with aUserId "" yields false.
                              es.Email,
                              es.CreateTime,
                              IsRegistered = es.UserId == null ? false : true
                          }).ToList();
            return theSub;
        }

        #endregion

        #region AD Text

        /// <summary>
        /// 获取首页原料关联
        /// </summary>
        /// <returns></returns>
        public List<PeltenoReferenceIssue> GetPeltenoReferenceIssue()
        {
            // Rows are ordered by ascending Sequence, which is the display order that
            // CreatePeltenoReferenceIssue and UpdatePeltenoReferenceIssueSequence maintain.
            List<PeltenoReferenceIssue> thelist = m_CosmeticDC.PeltenoReferenceIssues.OrderBy(theIssue => theIssue.Sequence).ToList();
            return thelist;
        }

        /// <summary>
        /// 根据Id 获取首页原料关联内容
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public PeltenoReferenceIssue GetPeltenoReferById(int Id)
        {
            // Single throws InvalidOperationException when no row has this Id, or if more than one
            // does, so the Id should come from a row already listed.
            PeltenoReferenceIssue theFoundIssue = m_CosmeticDC.PeltenoReferenceIssues.Where(theIssue => theIssue.Id == Id).Single();
            return theFoundIssue;
        }

        /// <summary>
        /// 更新 首页原料关联
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void UpdatePeltenoReferenceIssue(int Id, string PicUrl, string Url)
        {
            // Finds the row the same way as GetPeltenoReferById and changes only PicUrl and Url.
            // Sequence, and so the display position, stays as it was.
            PeltenoReferenceIssue theFoundIssue = m_CosmeticDC.PeltenoReferenceIssues.Where(theIssue => theIssue.Id == Id).Single();
            theFoundIssue.PicUrl = PicUrl;
            theFoundIssue.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 删除一条首页原料关联
        /// </summary>
        /// <param name="Id"></param>
        public void DeletePeltenoReferenceIssueById(int Id)
        {
            // DeleteOnSubmit marks the loaded entity, and the DELETE runs at SubmitChanges. The
            // remaining rows keep their Sequence values, so gaps such as 1, 3 can appear. Ordering
            // still holds because GetPeltenoReferenceIssue only sorts on these values and
            // CreatePeltenoReferenceIssue builds on the maximum.
            PeltenoReferenceIssue theFoundIssue = m_CosmeticDC.PeltenoReferenceIssues.Where(theIssue => theIssue.Id == Id).Single();
            m_CosmeticDC.PeltenoReferenceIssues.DeleteOnSubmit(theFoundIssue);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 更改首页原料关联顺序
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Sequence"></param>
        public void UpdatePeltenoReferenceIssueSequence(int Id, string Sequence)
        {
            // Only this row is changed and the others are not shifted. Two rows can therefore end
            // up with the same Sequence, and their relative order in GetPeltenoReferenceIssue is
            // then not fixed.
            PeltenoReferenceIssue theFoundIssue = m_CosmeticDC.PeltenoReferenceIssues.Where(theIssue => theIssue.Id == Id).Single();
            // Sequence arrives as text and int.Parse converts it: "3" stores 3. "" or "abc" throws
            // FormatException, null throws ArgumentNullException, and a number beyond int range
            // throws OverflowException. In each of these cases the throw happens before
            // SubmitChanges, so nothing is saved.
            theFoundIssue.Sequence = int.Parse(Sequence);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 创建首页原料关联内容
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void CreatePeltenoReferenceIssue(string PicUrl, string Url)
        {
            // Only PicUrl, Url and Sequence are assigned here; the remaining columns keep whatever
            // the entity starts with.
            PeltenoReferenceIssue theIssue = new PeltenoReferenceIssue();
            theIssue.PicUrl = PicUrl;
            theIssue.Url = Url;
            // The new row's Sequence is one more than the current highest, so it sorts last in
            // GetPeltenoReferenceIssue. For example, if the existing sequences are 1, 2 and 5, the
            // new row gets 6. On an empty table the first row gets 1.
            PeltenoReferenceIssue theMaxIssue = m_CosmeticDC.PeltenoReferenceIssues.OrderByDescending(dd => dd.Sequence).Where(dd => true).FirstOrDefault() ?? new PeltenoReferenceIssue { Sequence = 0 };
            theIssue.Sequence = theMaxIssue.Sequence + 1;
            m_CosmeticDC.PeltenoReferenceIssues.InsertOnSubmit(theIssue);
            // The max query runs before InsertOnSubmit, so the new row does not count toward its
            // own maximum.
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 获取底部大Ad的信息
        /// </summary>
        /// <returns></returns>
        public List<BottomAd> GetBottomAd()
        {
            // Returns every BottomAd row in the order the database yields, since the query has no
            // orderby. An empty table gives an empty list rather than an error.
            var theAds = (from  bottom in m_CosmeticDC.BottomAds
                          select bottom).ToList();
            return theAds;            
        }

        /// <summary>
        /// 保存底部广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void SaveBottomAd(int Id, string PicUrl, string Url)
        {
            // Unlike the single-row slots, a bottom ad is chosen by Id with Single, so an Id that
            // matches no row throws. No row is added here.
            BottomAd theBottomAd = m_CosmeticDC.BottomAds.Where(bottom => bottom.Id == Id).Single();
            theBottomAd.PicUrl = PicUrl;
            theBottomAd.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }
        #endregion

        #region Special Regualar

        /// <summary>
        /// Rows come back in ascending Sequence. No method in this class writes Sequence for
        /// SpecialRegulars, so that order comes from whatever values are already stored.
        /// </summary>
        public List<SpecialRegular> GetSpecialRegulars()
        {
            List<SpecialRegular> thelist = m_CosmeticDC.SpecialRegulars.OrderBy(theSpec => theSpec.Sequence).ToList();
            return thelist;
        }

        /// <summary>
        /// Replaces PicUrl and Url on the row with this Id and leaves Sequence alone; Single throws
        /// if the Id matches no row.
        /// </summary>
        public void SaveSpecialRegular(int Id,string PicUrl,string Url)
        {
            SpecialRegular theFoundRegular = m_CosmeticDC.SpecialRegulars.Where(theSpecialRegular => theSpecialRegular.Id == Id).Single();
            theFoundRegular.PicUrl = PicUrl;
            theFoundRegular.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region Plate

        #region 位置布局的背景
        /// <summary>
        /// 保存列表页优质服饰大图
        /// </summary>
        /// <param name="IsLeftPic"></param>
        /// <param name="IsRightPic"></param>
        public void SavePlateClothPositionRule(bool IsLeftPic, bool IsRightPic)
        {
            // Writes two independent flags onto the first row of the table. Both may be true or
            // both false, since nothing here makes them exclusive.
            PlateExcellentClothBigPic theClothBigPic = m_CosmeticDC.PlateExcellentClothBigPics.First();
            theClothBigPic.IsLeftPositionPic = IsLeftPic;
            theClothBigPic.IsRightPositionPic = IsRightPic;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 保存列表页大图
        /// </summary>
        /// <param name="IsLeftPic"></param>
        /// <param name="IsRightPic"></param>
        public void SavePlateHouseHoldPositionRule(bool IsLeftPic, bool IsRightPic)
        {
            // Same two-flag update as the cloth rule, on the first PlateHouseHoldBigPics row; it
            // throws if that table is empty.
            PlateHouseHoldBigPic theHouseHoldBigPic = m_CosmeticDC.PlateHouseHoldBigPics.First();
            theHouseHoldBigPic.IsLeftPositionPic = IsLeftPic;
            theHouseHoldBigPic.IsRightPositionPic = IsRightPic;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 保存服饰列表背景图
        /// </summary>
        /// <param name="IsLeftPic"></param>
        /// <param name="IsRightPic"></param>
        public void SavePlateCosmeticPositionRule(bool IsLeftPic, bool IsRightPic)
        {
            // The flags set here and the PicUrl/Url pair set by UpdatePlateCosmeticBigPic live on
            // the same first row, and each method leaves the other's fields untouched.
            PlateJapaneseCosmeticBigPic theCosmeticBigPic = m_CosmeticDC.PlateJapaneseCosmeticBigPics.First();
            theCosmeticBigPic.IsLeftPositionPic = IsLeftPic;
            theCosmeticBigPic.IsRightPositionPic = IsRightPic;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 获取列表页优质服饰背景图
        /// </summary>
        /// <returns></returns>
        public PlateExcellentClothBigPic GetPlateClothBigPic()
        {
            // Returns the row that both SavePlateClothPositionRule and UpdateClothBigPic modify,
            // so it carries the position flags as well as the picture and link.
            return m_CosmeticDC.PlateExcellentClothBigPics.First();
        }

        /// <summary>
        /// 获取列表页背景图
        /// </summary>
        /// <returns></returns>
        public PlateHouseHoldBigPic GetPlateHouseHoldBigPic()
        {
            // Same first row that SavePlateHouseHoldPositionRule and UpdateHouseHoldBigPic edit.
            return m_CosmeticDC.PlateHouseHoldBigPics.First();
        }

        /// <summary>
        /// 获取服饰列表背景图
        /// </summary>
        /// <returns></returns>
        public PlateJapaneseCosmeticBigPic GetPlateCosmeticBigPic()
        {
            // Same first row that SavePlateCosmeticPositionRule and UpdatePlateCosmeticBigPic
            // edit.
            return m_CosmeticDC.PlateJapaneseCosmeticBigPics.First();
        }

        /// <summary>
        /// 修改 服饰列表背景图
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void UpdatePlateCosmeticBigPic(string PicUrl, string Url)
        {
            // Changes only PicUrl and Url; IsLeftPositionPic and IsRightPositionPic on this row
            // keep their values.
            PlateJapaneseCosmeticBigPic theBigPic = m_CosmeticDC.PlateJapaneseCosmeticBigPics.First();
            theBigPic.PicUrl = PicUrl;
            theBigPic.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 修改 列表页背景大图
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void UpdateHouseHoldBigPic(string PicUrl, string Url)
        {
            // Picture and link only; the position flags saved by SavePlateHouseHoldPositionRule
            // are kept.
            PlateHouseHoldBigPic theBigPic = m_CosmeticDC.PlateHouseHoldBigPics.First();
            theBigPic.PicUrl = PicUrl;
            theBigPic.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 修改 优质服饰背景图
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void UpdateClothBigPic(string PicUrl, string Url)
        {
            // Picture and link only; the position flags saved by SavePlateClothPositionRule are
            // kept.
            PlateExcellentClothBigPic theBigPic = m_CosmeticDC.PlateExcellentClothBigPics.First();
            theBigPic.PicUrl = PicUrl;
            theBigPic.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region 广告

        #region 优质服饰

        /// <summary>
        /// 获取列表页优质服饰左侧
        /// </summary>
        /// <returns></returns>
        public List<PlateExcellentClothPlaceHolder> GetPlateClothPlaceHolderLEFT()
        {
            // Keeps rows whose Position equals "LEFT". Ordering before filtering still gives
            // ascending Sequence in the returned list. Picture ads and text-only ads both come
            // back, and IsPic tells them apart.
            List<PlateExcellentClothPlaceHolder> thelist = m_CosmeticDC.PlateExcellentClothPlaceHolders.OrderBy(cloth => cloth.Sequence).Where(cloth => cloth.Position == "LEFT").ToList();
            return thelist;
        }

        /// <summary>
        /// 更新 列表页优质服饰
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void UpdatePlateClothPlaceHolder(int Id, string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Position and IsPic are not touched, so the ad stays in its column and keeps its
            // kind. Sequence is replaced with the given value, and other rows are not renumbered,
            // so equal values are possible.
            PlateExcellentClothPlaceHolder theCloth = m_CosmeticDC.PlateExcellentClothPlaceHolders.Where(cloth => cloth.Id == Id).Single();
            theCloth.PicUrl = PicUrl;
            theCloth.Link = Link;
            theCloth.LinkAddress = LinkAddress;
            theCloth.Sequence = Sequence;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 插入一条列表页优质服饰顶部下面广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateClothPlaceHolderTop(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Goes into the TOP group. IsPic is not assigned here, so the row keeps the entity's
            // default for that property, while the LEFT and RIGHT inserts set it explicitly.
            PlateExcellentClothPlaceHolder theCloth = new PlateExcellentClothPlaceHolder();
            theCloth.PicUrl = PicUrl;
            theCloth.Link = Link;
            theCloth.LinkAddress = LinkAddress;
            theCloth.Sequence = Sequence;
            // This literal must match the "TOP" filter in GetPlateClothPlaceHolderTOP, or the row
            // is stored but never listed.
            theCloth.Position = "TOP";
            m_CosmeticDC.PlateExcellentClothPlaceHolders.InsertOnSubmit(theCloth);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 插入一条左侧无图优质服饰广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateClothPlaceHolderLeft(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            PlateExcellentClothPlaceHolder theCloth = new PlateExcellentClothPlaceHolder();
            theCloth.PicUrl = PicUrl;
            theCloth.Link = Link;
            theCloth.LinkAddress = LinkAddress;
            theCloth.Sequence = Sequence;
            // IsPic false marks a text-only ad. InsertPlateClothPicPlaceHolderLEFT writes the same
            // LEFT Position with IsPic true, so both kinds share one Sequence-ordered list.
            theCloth.IsPic = false;
            theCloth.Position = "LEFT";
            m_CosmeticDC.PlateExcellentClothPlaceHolders.InsertOnSubmit(theCloth);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 插入一条右侧无图优质服饰广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateClothPlaceHolderRight(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Sequence is taken as given and not compared with existing RIGHT rows, so callers
            // choose where the ad sorts.
            PlateExcellentClothPlaceHolder theCloth = new PlateExcellentClothPlaceHolder();
            theCloth.PicUrl = PicUrl;
            theCloth.Link = Link;
            theCloth.LinkAddress = LinkAddress;
            theCloth.Sequence = Sequence;
            theCloth.IsPic = false;
            // Read back by GetPlateClothPlaceHolderRIGHT, which filters on this exact literal.
            theCloth.Position = "RIGHT";
            m_CosmeticDC.PlateExcellentClothPlaceHolders.InsertOnSubmit(theCloth);
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region 日常百货

        /// <summary>
        /// 插入一条日常百货顶部下面广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateHouseHoldPlaceHolderTop(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Unlike the cloth TOP insert, this one sets IsPic to false explicitly.
            PlateHouseHoldPlaceHolder plateHouseHoldPlaceHolder = new PlateHouseHoldPlaceHolder();
            plateHouseHoldPlaceHolder.PicUrl = PicUrl;
            plateHouseHoldPlaceHolder.Link = Link;
            plateHouseHoldPlaceHolder.LinkAddress = LinkAddress;
            plateHouseHoldPlaceHolder.Sequence = Sequence;
            plateHouseHoldPlaceHolder.IsPic = false;
            plateHouseHoldPlaceHolder.Position = "TOP";
            m_CosmeticDC.PlateHouseHoldPlaceHolders.InsertOnSubmit(plateHouseHoldPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 插入一条日常百货无图广告左侧
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateHouseHoldPlaceHolderLeft(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Text-only LEFT ad for the household table; it is read back by
            // GetPlateHouseHoldPlaceHolderLEFT.
            PlateHouseHoldPlaceHolder plateHouseHoldPlaceHolder = new PlateHouseHoldPlaceHolder();
            plateHouseHoldPlaceHolder.PicUrl = PicUrl;
            plateHouseHoldPlaceHolder.Link = Link;
            plateHouseHoldPlaceHolder.LinkAddress = LinkAddress;
            plateHouseHoldPlaceHolder.Sequence = Sequence;
            plateHouseHoldPlaceHolder.IsPic = false;
            plateHouseHoldPlaceHolder.Position = "LEFT";
            m_CosmeticDC.PlateHouseHoldPlaceHolders.InsertOnSubmit(plateHouseHoldPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 插入一条日常百货无图广告 右侧
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateHouseHoldPlaceHolderRight(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Text-only RIGHT ad for the household table; it is read back by
            // GetPlateHouseHoldPlaceHolderRIGHT.
            PlateHouseHoldPlaceHolder plateHouseHoldPlaceHolder = new PlateHouseHoldPlaceHolder();
            plateHouseHoldPlaceHolder.PicUrl = PicUrl;
            plateHouseHoldPlaceHolder.Link = Link;
            plateHouseHoldPlaceHolder.LinkAddress = LinkAddress;
            plateHouseHoldPlaceHolder.Sequence = Sequence;
            plateHouseHoldPlaceHolder.IsPic = false;
            plateHouseHoldPlaceHolder.Position = "RIGHT";
            m_CosmeticDC.PlateHouseHoldPlaceHolders.InsertOnSubmit(plateHouseHoldPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 插入一条日常百货无图广告 右侧
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateHouseHoldPlaceHolder(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Stores the same values as InsertPlateHouseHoldPlaceHolderRight: Position RIGHT with
            // IsPic false.
            PlateHouseHoldPlaceHolder plateHouseHoldPlaceHolder = new PlateHouseHoldPlaceHolder();
            plateHouseHoldPlaceHolder.PicUrl = PicUrl;
            plateHouseHoldPlaceHolder.Link = Link;
            plateHouseHoldPlaceHolder.LinkAddress = LinkAddress;
            plateHouseHoldPlaceHolder.Sequence = Sequence;
            plateHouseHoldPlaceHolder.IsPic = false;
            plateHouseHoldPlaceHolder.Position = "RIGHT";
            m_CosmeticDC.PlateHouseHoldPlaceHolders.InsertOnSubmit(plateHouseHoldPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region 服饰鞋包


        /// <summary>
        /// 插入一条服饰顶部下面广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateCosmeticPlaceHolderTop(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // TOP ad for the cosmetic table with IsPic false; it is listed by
            // GetPlateCosmeticPlaceHolderTOP.
            PlateJapaneseCosmeticPlaceHolder plateCosmetic = new PlateJapaneseCosmeticPlaceHolder();
            plateCosmetic.PicUrl = PicUrl;
            plateCosmetic.Link = Link;
            plateCosmetic.LinkAddress = LinkAddress;
            plateCosmetic.Sequence = Sequence;
            plateCosmetic.IsPic = false;
            plateCosmetic.Position = "TOP";
            m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.InsertOnSubmit(plateCosmetic);
            m_CosmeticDC.SubmitChanges();
        }


        /// <summary>
        /// 插入一条服饰顶部下面无图广告左侧
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateCosmeticPlaceHolderLeft(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Text-only LEFT ad for the cosmetic table; InsertPlateCosmeticPlaceHolderLEFT adds
            // the pictured kind to the same group.
            PlateJapaneseCosmeticPlaceHolder plateCosmetic = new PlateJapaneseCosmeticPlaceHolder();
            plateCosmetic.PicUrl = PicUrl;
            plateCosmetic.Link = Link;
            plateCosmetic.LinkAddress = LinkAddress;
            plateCosmetic.Sequence = Sequence;
            plateCosmetic.IsPic = false;
            plateCosmetic.Position = "LEFT";
            m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.InsertOnSubmit(plateCosmetic);
            m_CosmeticDC.SubmitChanges();
        }


        /// <summary>
        /// 插入一条服饰顶部下面无图广告 右侧
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateCosmeticPlaceHolderRight(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Text-only RIGHT ad for the cosmetic table; InsertPlateCosmeticPlaceHolderRIGHT adds
            // the pictured kind to the same group.
            PlateJapaneseCosmeticPlaceHolder plateCosmetic = new PlateJapaneseCosmeticPlaceHolder();
            plateCosmetic.PicUrl = PicUrl;
            plateCosmetic.Link = Link;
            plateCosmetic.LinkAddress = LinkAddress;
            plateCosmetic.Sequence = Sequence;
            plateCosmetic.IsPic = false;
            plateCosmetic.Position = "RIGHT";
            m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.InsertOnSubmit(plateCosmetic);
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region 删除广告
        /// <summary>
        /// 删除一项 优质服饰广告
        /// </summary>
        /// <param name="Id"></param>
        public void DeletePlateClothPlaceHolder(int Id)
        {
            // Removes the ad from whichever Position group it was in. Other rows keep their
            // Sequence values, and an unknown Id throws from Single.
            PlateExcellentClothPlaceHolder theFoundCloth = m_CosmeticDC.PlateExcellentClothPlaceHolders.Where(theCloth => theCloth.Id == Id).Single();
            m_CosmeticDC.PlateExcellentClothPlaceHolders.DeleteOnSubmit(theFoundCloth);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 删除一项 日常百货广告
        /// </summary>
        /// <param name="Id"></param>
        public void DeletePlateHouseHoldPlaceHolder(int Id)
        {
            // Same delete-by-Id pattern on the household table.
            PlateHouseHoldPlaceHolder theFoundHouseHold = m_CosmeticDC.PlateHouseHoldPlaceHolders.Where(theHouseHold => theHouseHold.Id == Id).Single();
            m_CosmeticDC.PlateHouseHoldPlaceHolders.DeleteOnSubmit(theFoundHouseHold);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 删除一项 鞋服广告
        /// </summary>
        /// <param name="Id"></param>
        public void DeletePlateCosmeticPlaceHolder(int Id)
        {
            // Same delete-by-Id pattern on the cosmetic table.
            PlateJapaneseCosmeticPlaceHolder theFoundCosmetic = m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.Where(theCosmetic => theCosmetic.Id == Id).Single();
            m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.DeleteOnSubmit(theFoundCosmetic);
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region 更新广告

        /// <summary>
        /// 更新 列表页日常百货广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void UpdatePlateHouseHoldPlaceHolder(int Id, string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // As with the cloth update, Position and IsPic stay, and only the four given fields
            // change.
            PlateHouseHoldPlaceHolder theHousehold = m_CosmeticDC.PlateHouseHoldPlaceHolders.Where(house => house.Id == Id).Single();
            theHousehold.PicUrl = PicUrl;
            theHousehold.Link = Link;
            theHousehold.LinkAddress = LinkAddress;
            theHousehold.Sequence = Sequence;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 更新  列表页服饰鞋包广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void UpdatePlateCosmeticPlaceHolder(int Id, string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Overwrites the four given fields on the cosmetic row with this Id; its column and
            // picture flag are kept.
            PlateJapaneseCosmeticPlaceHolder theCosmetic = m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.Where(cosmetic => cosmetic.Id == Id).Single();
            theCosmetic.PicUrl = PicUrl;
            theCosmetic.Link = Link;
            theCosmetic.LinkAddress = LinkAddress;
            theCosmetic.Sequence = Sequence;
            m_CosmeticDC.SubmitChanges();
        }


        /// <summary>
        /// 新增优质服饰左侧图片广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateClothPicPlaceHolderLEFT(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Picture ads go into the same table and Position as text ads, and IsPic true is the
            // only thing that sets them apart.
            PlateExcellentClothPlaceHolder thePlateExcellentClothPlaceHolder = new PlateExcellentClothPlaceHolder();
            thePlateExcellentClothPlaceHolder.Link = Link;
            thePlateExcellentClothPlaceHolder.PicUrl = PicUrl;
            thePlateExcellentClothPlaceHolder.LinkAddress = LinkAddress;
            thePlateExcellentClothPlaceHolder.Sequence = Sequence;
            thePlateExcellentClothPlaceHolder.Position = "LEFT";
            thePlateExcellentClothPlaceHolder.IsPic = true;
            m_CosmeticDC.PlateExcellentClothPlaceHolders.InsertOnSubmit(thePlateExcellentClothPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 新增服饰左侧图片广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateCosmeticPlaceHolderLEFT(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Pictured LEFT ad for the cosmetic table, listed together with the text-only LEFT
            // rows by Sequence.
            PlateJapaneseCosmeticPlaceHolder thePlateJapaneseCosmeticPlaceHolder = new PlateJapaneseCosmeticPlaceHolder();
            thePlateJapaneseCosmeticPlaceHolder.Link = Link;
            thePlateJapaneseCosmeticPlaceHolder.PicUrl = PicUrl;
            thePlateJapaneseCosmeticPlaceHolder.LinkAddress = LinkAddress;
            thePlateJapaneseCosmeticPlaceHolder.Sequence = Sequence;
            thePlateJapaneseCosmeticPlaceHolder.Position = "LEFT";
            thePlateJapaneseCosmeticPlaceHolder.IsPic = true;
            m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.InsertOnSubmit(thePlateJapaneseCosmeticPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 新增服饰右侧图片广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateCosmeticPlaceHolderRIGHT(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Pictured RIGHT ad for the cosmetic table; GetPlateCosmeticPlaceHolderRIGHT returns
            // it alongside text-only rows.
            PlateJapaneseCosmeticPlaceHolder thePlateJapaneseCosmeticPlaceHolder = new PlateJapaneseCosmeticPlaceHolder();
            thePlateJapaneseCosmeticPlaceHolder.Link = Link;
            thePlateJapaneseCosmeticPlaceHolder.PicUrl = PicUrl;
            thePlateJapaneseCosmeticPlaceHolder.LinkAddress = LinkAddress;
            thePlateJapaneseCosmeticPlaceHolder.Sequence = Sequence;
            thePlateJapaneseCosmeticPlaceHolder.Position = "RIGHT";
            thePlateJapaneseCosmeticPlaceHolder.IsPic = true;
            m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.InsertOnSubmit(thePlateJapaneseCosmeticPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 新增日常百货左侧图片广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateHouseHoldPlaceHolderLEFT(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Pictured LEFT ad for the household table; it shares the ordering with text-only LEFT
            // rows.
            PlateHouseHoldPlaceHolder thePlateHouseHoldPlaceHolder = new PlateHouseHoldPlaceHolder();
            thePlateHouseHoldPlaceHolder.Link = Link;
            thePlateHouseHoldPlaceHolder.PicUrl = PicUrl;
            thePlateHouseHoldPlaceHolder.LinkAddress = LinkAddress;
            thePlateHouseHoldPlaceHolder.Sequence = Sequence;
            thePlateHouseHoldPlaceHolder.Position = "LEFT";
            thePlateHouseHoldPlaceHolder.IsPic = true;
            m_CosmeticDC.PlateHouseHoldPlaceHolders.InsertOnSubmit(thePlateHouseHoldPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 新增日常百货右侧图片广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateHouseHoldPlaceHolderRIGHT(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Pictured RIGHT ad for the household table; it shares the ordering with text-only
            // RIGHT rows.
            PlateHouseHoldPlaceHolder thePlateHouseHoldPlaceHolder = new PlateHouseHoldPlaceHolder();
            thePlateHouseHoldPlaceHolder.Link = Link;
            thePlateHouseHoldPlaceHolder.PicUrl = PicUrl;
            thePlateHouseHoldPlaceHolder.LinkAddress = LinkAddress;
            thePlateHouseHoldPlaceHolder.Sequence = Sequence;
            thePlateHouseHoldPlaceHolder.Position = "RIGHT";
            thePlateHouseHoldPlaceHolder.IsPic = true;
            m_CosmeticDC.PlateHouseHoldPlaceHolders.InsertOnSubmit(thePlateHouseHoldPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        #endregion

        #region 获取
        /// <summary>
        /// 获取优质服饰右侧广告
        /// </summary>
        /// <returns></returns>
        public List<PlateExcellentClothPlaceHolder> GetPlateClothPlaceHolderRIGHT()
        {
            // RIGHT rows of the cloth table in ascending Sequence, both pictured and text-only; an
            // empty group yields an empty list.
            List<PlateExcellentClothPlaceHolder> thelist = m_CosmeticDC.PlateExcellentClothPlaceHolders.OrderBy(cloth => cloth.Sequence).Where(cloth => cloth.Position == "RIGHT").ToList();
            return thelist;
        }

        /// <summary>
        /// 新增优质服饰右侧图片广告
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Link"></param>
        /// <param name="LinkAddress"></param>
        /// <param name="Sequence"></param>
        public void InsertPlateClothPicPlaceHolderRIGHT(string PicUrl, string Link, string LinkAddress, int Sequence)
        {
            // Pictured counterpart of InsertPlateClothPlaceHolderRight; same table, same RIGHT
            // group.
            PlateExcellentClothPlaceHolder thePlateExcellentClothPlaceHolder = new PlateExcellentClothPlaceHolder();
            thePlateExcellentClothPlaceHolder.Link = Link;
            thePlateExcellentClothPlaceHolder.PicUrl = PicUrl;
            thePlateExcellentClothPlaceHolder.LinkAddress = LinkAddress;
            thePlateExcellentClothPlaceHolder.Sequence = Sequence;
            thePlateExcellentClothPlaceHolder.Position = "RIGHT";
            thePlateExcellentClothPlaceHolder.IsPic = true;
            m_CosmeticDC.PlateExcellentClothPlaceHolders.InsertOnSubmit(thePlateExcellentClothPlaceHolder);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 获取列表页优质服饰顶部下面
        /// </summary>
        /// <returns></returns>
        public List<PlateExcellentClothPlaceHolder> GetPlateClothPlaceHolderTOP()
        {
            // TOP rows include those from InsertPlateClothPlaceHolderTop, whose IsPic was left at
            // the entity default.
            List<PlateExcellentClothPlaceHolder> thelist = m_CosmeticDC.PlateExcellentClothPlaceHolders.OrderBy(cloth => cloth.Sequence).Where(cloth => cloth.Position == "TOP").ToList();
            return thelist;
        }

        /// <summary>
        /// 获取列表页最新上市左侧
        /// </summary>
        /// <returns></returns>
        public List<PlateHouseHoldPlaceHolder> GetPlateHouseHoldPlaceHolderLEFT()
        {
            // LEFT rows of the household table sorted by ascending Sequence.
            List<PlateHouseHoldPlaceHolder> thelist = m_CosmeticDC.PlateHouseHoldPlaceHolders.OrderBy(householder => householder.Sequence).Where(householder => householder.Position == "LEFT").ToList();
            return thelist;
        }

        /// <summary>
        /// 获取日化列表页最新上市右侧
        /// </summary>
        /// <returns></returns>
        public List<PlateHouseHoldPlaceHolder> GetPlateHouseHoldPlaceHolderRIGHT()
        {
            // RIGHT rows of the household table sorted by ascending Sequence.
            List<PlateHouseHoldPlaceHolder> thelist = m_CosmeticDC.PlateHouseHoldPlaceHolders.OrderBy(householder => householder.Sequence).Where(householder => householder.Position == "RIGHT").ToList();
            return thelist;
        }

        /// <summary>
        /// 获取日化列表页最新上市顶部下面
        /// </summary>
        /// <returns></returns>
        public List<PlateHouseHoldPlaceHolder> GetPlateHouseHoldPlaceHolderTOP()
        {
            // TOP rows of the household table sorted by ascending Sequence.
            List<PlateHouseHoldPlaceHolder> thelist = m_CosmeticDC.PlateHouseHoldPlaceHolders.OrderBy(householder => householder.Sequence).Where(householder => householder.Position == "TOP").ToList();
            return thelist;
        }

        /// <summary>
        /// 获取服饰列表页最新上市左侧
        /// </summary>
        /// <returns></returns>
        public List<PlateJapaneseCosmeticPlaceHolder> GetPlateCosmeticPlaceHolderLEFT()
        {
            // LEFT rows of the cosmetic table sorted by ascending Sequence.
            List<PlateJapaneseCosmeticPlaceHolder> thelist = m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.OrderBy(cosmetic => cosmetic.Sequence).Where(cosmetic => cosmetic.Position == "LEFT").ToList();
            return thelist;
        }

        /// <summary>
        /// 获取服饰列表页最新上市右侧
        /// </summary>
        /// <returns></returns>
        public List<PlateJapaneseCosmeticPlaceHolder> GetPlateCosmeticPlaceHolderRIGHT()
        {
            // RIGHT rows of the cosmetic table sorted by ascending Sequence.
            List<PlateJapaneseCosmeticPlaceHolder> thelist = m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.OrderBy(cosmetic => cosmetic.Sequence).Where(cosmetic => cosmetic.Position == "RIGHT").ToList();
            return thelist;
        }

        /// <summary>
        /// 获取服饰列表页最新上市顶部下面
        /// </summary>
        /// <returns></returns>
        public List<PlateJapaneseCosmeticPlaceHolder> GetPlateCosmeticPlaceHolderTOP()
        {
            // TOP rows of the cosmetic table sorted by ascending Sequence.
            List<PlateJapaneseCosmeticPlaceHolder> thelist = m_CosmeticDC.PlateJapaneseCosmeticPlaceHolders.OrderBy(cosmetic => cosmetic.Sequence).Where(cosmetic => cosmetic.Position == "TOP").ToList();
            return thelist;
        }


        #endregion

        #endregion

        #endregion

        #region 商品推荐

        /// <summary>
        /// 获取商品推荐图片
        /// </summary>
        /// <returns></returns>
        public RecommandProductPic GetRecommandProductPic()
        {
            // The recommendation picture is kept as a single-row setting, and First throws if the
            // table is empty.
            RecommandProductPic thePic = m_CosmeticDC.RecommandProductPics.First();
            return thePic;
        }

        /// <summary>
        /// 更新商品推荐图片
        /// </summary>
        /// <param name="PicUrl"></param>
        /// <param name="Url"></param>
        public void SaveRecommandProductPic(string PicUrl, string Url)
        {
            // Edits that same first row and saves. No row is created, so the table must already
            // hold one.
            RecommandProductPic thePic = m_CosmeticDC.RecommandProductPics.First();
            thePic.PicUrl = PicUrl;
            thePic.Url = Url;
            m_CosmeticDC.SubmitChanges();
        }
        #endregion
    }
}
