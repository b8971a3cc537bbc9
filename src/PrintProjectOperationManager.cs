/*
 * Keeps print projects in two stores in step: an XML-backed PrintProjectXMLManager that holds the
 * project list, and a UI data source (printprojectDS) that the caller assigns and
 * InitDisplayPrintProject fills from that list. Most public methods write a change to the XML
 * manager first and then mirror it into the data source, though a few setters update only the XML
 * side. Adding photos turns each into a one-page PrintPhotoProduct, files it into the cart whose
 * type matches the print size, and raises the project's counts and price; deleting a photo walks
 * the carts, removes its products and subtracts the same amounts. A cart type of 10 or more acts
 * as the paper-type flag and maps back to a PhotoSize by subtracting 10. One shared instance,
 * reached through UniqueInstance, holds one lock that guards walks over the project list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    public class PrintProjectOperationManager : DependencyObject
    {
        /// <summary>
        /// UI-side store, assigned from outside; it must be set before calling methods that use it
        /// without a null check, such as DeletePrintProject or the Update methods.
        /// </summary>
        public PrintProjectDataSource printprojectDS;

        // Uique instance of Manager
        private static class PrintProjectOperationManagerCreate
        {
            /// <summary>
            /// The single instance lives in a static field of a nested class, so CLR type
            /// initialization creates it exactly once, thread-safely, on first access through
            /// UniqueInstance.
            /// </summary>
            internal static readonly PrintProjectOperationManager uniqueInstance = new PrintProjectOperationManager();
        }

        /// <summary>
        /// Guards iteration over printPhotoProjectlist; Monitor locks are reentrant, so
        /// GetUpdateState can lock and then call GetProjectByID, which locks again.
        /// </summary>
        private object m_locker = new object();

        // Print Project Xml Manager
        private PrintProjectXMLManager printprojectMana;

        //Constructor
        private PrintProjectOperationManager()
        {
            // The private constructor keeps creation inside the nested holder, and the XML manager
            // exists before InitDisplayPrintProject loads it.
            printprojectMana = new PrintProjectXMLManager();
        }

        /// <summary>
        /// Every caller gets the same manager, and so the same XML list, data source and lock.
        /// </summary>
        public static PrintProjectOperationManager UniqueInstance
        {
            get
            {
                return PrintProjectOperationManagerCreate.uniqueInstance;
            }
        }

        /// <summary>
        /// Builds a product with one copy (count 1), a fresh GUID id and a single page sized from
        /// the photo's crop state; SetCartNodebyPhotoList then overwrites RulySize from the cart
        /// type.
        /// </summary>
        private static PrintPhotoProduct CreatPrintPhotoProductfromPhotoforXML(Photo photo, 
                                                                PhotoSize size, 
                                                                string sAccountName)
        {
            CropPhoto cProperty = new CropPhoto(photo,size,sAccountName);

            // Only net-album photos get remote URLs; each one is sg_HttpHead followed by an
            // attribute read from the photo's net-album node by its net id.
            if (AlbumType.NetAlbum == cProperty.OriAlbumType)
            {
                cProperty.CropPhotoPrintImageInfo.SFURL = FManagerDatas.sg_HttpHead
                                        + NetAlbumDataOperations.GetNetAlbumPhotoNodeAttribute(cProperty.oriPhotoNetId
                                                                                             , XmlConstStringDefine.sNet_PhotoElement_TFURLAttribute);
                cProperty.CropPhotoPrintImageInfo.MFURL = FManagerDatas.sg_HttpHead
                                        + NetAlbumDataOperations.GetNetAlbumPhotoNodeAttribute(cProperty.oriPhotoNetId
                                                                                             , XmlConstStringDefine.sNet_PhotoElement_MFURLAttribute);
                cProperty.CropPhotoPrintImageInfo.OFURL = FManagerDatas.sg_HttpHead
                                        + NetAlbumDataOperations.GetNetAlbumPhotoNodeAttribute(cProperty.oriPhotoNetId
                                                                                             , XmlConstStringDefine.sNet_PhotoElement_OFURLAttribute);
                cProperty.CropPhotoPrintImageInfo.CSFURL = FManagerDatas.sg_HttpHead
                                        + NetAlbumDataOperations.GetNetAlbumPhotoNodeAttribute(cProperty.oriPhotoNetId
                                                                                             , XmlConstStringDefine.sNet_PhotoElement_SFURLAttribute);
                cProperty.CropPhotoPrintImageInfo.photoid = cProperty.oriPhotoNetId;
            }

            // The auto-crop state is computed and written into CropPhotoPrintImageInfo before the
            // page width and height are read from CropPhotoState below.
            cProperty.GetAutoCropStateinfo(cProperty.CropPhotoState, size);
            cProperty.RefreshXMLinfobyPhotoState(cProperty.CropPhotoState, photo.m_iOriWidth, photo.m_iOriHeight, cProperty.CropPhotoPrintImageInfo);

            cProperty.CropPhotoPrintImageInfo.m_FullPath = photo.FilePath;
            Pages pages = new Pages();
            Pageinfo pinfo = new Pageinfo();
            Info info = new Info();
            pinfo.Width = cProperty.CropPhotoState.StatePhotoRuly.PixelWidth;
            pinfo.Height = cProperty.CropPhotoState.StatePhotoRuly.PixelHeight;
            pinfo.image = cProperty.CropPhotoPrintImageInfo;
            // The page carries a fixed version string and the shared CropPhoto print DPI.
            pages.Version = "1.0";

            pages.PrintDpi = CropPhoto.s_iPrintDpi;
            pages.pageinfo=pinfo;
            info.pages=pages;

            return new PrintPhotoProduct()
            {
                netUserName = cProperty.m_sNetUserName,
                Id = Guid.NewGuid().ToString(),
                oriFilaPath = photo.FilePath,              
                count = 1,
                info = info,

                RulySize = (int)size,

                oriAlbumType = (int)cProperty.OriAlbumType
            };

        }

        /// <summary>
        /// Appends one product per photo to the given cart; isContainNetPhoto ends as Contain if
        /// any photo in the list comes from a net album, otherwise NotContain.
        /// </summary>
        private void SetCartNodebyPhotoList(List<RightShowPhoto> photoList, PhotoSize printSize, PrintPhotoCart cart, string sAccountName, out ContainNetPhoto isContainNetPhoto)
        {
            PrintPhotoProduct product = new PrintPhotoProduct();
            isContainNetPhoto = ContainNetPhoto.NotContain;
            //异常安全保证
            if (null == cart)
            {
                // With a null cart, nothing is added and the out value stays NotContain.
                return;
            }

            foreach (RightShowPhoto rshowphoto in photoList)
            {
                product = CreatPrintPhotoProductfromPhotoforXML(rshowphoto.PhotoProperty, printSize, sAccountName);
                // RulySize follows the cart, so a cart of type 13 stores PhotoSize 3, the same
                // size as a cart of type 3.
                product.RulySize = (int)GetPhotoSizebyProductType(cart.type);
                // Records the source file's last-write time in ticks alongside the product.
                product.OriPhotoTicks = File.GetLastWriteTime(rshowphoto.PhotoProperty.FilePath).Ticks;
                cart.m_printphotoproducts.Add(product);
                if (AlbumType.NetAlbum == rshowphoto.PhotoProperty.AlbumTypeProperty)
                {
                    isContainNetPhoto = ContainNetPhoto.Contain;
                }
            }
        }

        // Init Print Project List
        public bool InitDisplayPrintProject()
        {
            // Loads the XML project list first, because the data source is then filled from
            // printprojectMana.printPhotoProjectlist; always returns true.
            if (null != printprojectMana)
            {
                printprojectMana.InitPrintProjectXML();
            }

            if (null != this.printprojectDS)
            {
                printprojectDS.InitPrintProjectDataSource(printprojectMana.printPhotoProjectlist);
            }

            return true;
        }

        // Save Project
        public SaveNeworUpdate SavePrintProject(PrintProjectXML printphotoProject)
        {
            // Projects are matched by guid: a match rewrites both stores and returns Update, no
            // match adds to both and returns New, and any null collaborator returns No without
            // touching either store.
            if ((null != printphotoProject) && (null != this.printprojectMana) && (null != printprojectMana.printPhotoProjectlist) && (null != this.printprojectDS))
            {
                // The loop returns at the first guid match, so only that project is updated.
                foreach (PrintProjectXML project in printprojectMana.printPhotoProjectlist.m_PrintProjectlist)
                {
                    if (printphotoProject.guid == project.guid)
                    {
                        printprojectMana.UpdatePrintProject(printphotoProject.guid, printphotoProject, UpdatePrintProjectXMLType.AllExceptId);
                        printprojectDS.UpdatePrintProjectDataSource(printphotoProject.guid, printphotoProject, UpdatePrintProjectDataSourceType.AllExceptId);

                        return SaveNeworUpdate.Update;
                    }
                }

                printprojectMana.AddPrintProject(printphotoProject);

                // The data source holds PrintProject objects, so the XML project is copied into a
                // new one before it is added.
                PrintProject printProject = new PrintProject();
                printProject.CopyDataInfofromXML(printphotoProject);

                printprojectDS.AddPrintProjectDataSource(printProject);

                return SaveNeworUpdate.New; 
            }

            return SaveNeworUpdate.No;
        }

        // Delete Print Project
        public bool DeletePrintProject(string projectId)
        {
            // Removes from the data source first, then from the XML list; it always returns true.
            this.printprojectDS.DeletePrintProjectDataSource(projectId);

            printprojectMana.DeletePrintProject(projectId);
            
            return true;
        }

        // Add Photos to Print Project
        public bool AddPhotototPhotoProject(string printProjectId, List<RightShowPhoto> photoList, PhotoSize printSize, string sAccountName)
        {
            // Finds the project by its guid string, places the photos in a matching or new cart,
            // and then updates the counts, price and net-photo flag in both stores; returns false
            // when no project matches or when the update step throws.
            PrintPhotoCart cart = null;
            bool Contain = false;

            // Starts as FuShi and becomes KeDa if any cart in the project has type 10 or more.
            PaperType sPapertype = PaperType.FuShi;

            ContainNetPhoto isContainNetPhoto = ContainNetPhoto.NotContain;

            // The whole search and update runs under the shared lock so other locked walks over
            // the list do not see a half-added cart.
            lock (this.m_locker)
            {
                foreach (PrintProjectXML project in printprojectMana.printPhotoProjectlist.m_PrintProjectlist)
                {
                    if (printProjectId == project.guid.ToString())
                    {
                        if (0 < photoList.Count && null != photoList)
                        {
                            foreach (PrintPhotoCart temCart in project.Carts)
                            {
                                // A cart type of 10 or more marks Kodak paper. The loop visits
                                // every cart, so any such cart switches the pricing to Kodak.
                                if (temCart.type >= 10)
                                {
                                    sPapertype = PaperType.KeDa;
                                }

                                // Photos go only into the first cart whose type equals the numeric
                                // print size; later carts are still visited for the paper-type
                                // check.
                                if (!Contain && (int)printSize == temCart.type)
                                {
                                    SetCartNodebyPhotoList(photoList, printSize, temCart, sAccountName, out isContainNetPhoto);
                                    Contain = true;
                                }
                            }

                            // With no matching cart, a new one typed with the print size is filled
                            // and appended to the project.
                            if (!Contain)
                            {
                                cart = new PrintPhotoCart();
                                cart.type = (int)printSize;
                                SetCartNodebyPhotoList(photoList, printSize, cart, sAccountName, out isContainNetPhoto);
                                project.AddItem(cart);
                            }
                        }


                        // Update UI info
                        try
                        {
                            // Both counts rise by the photo count, one product and one print per
                            // photo; for example, totals of 4 and 6 with 3 photos become 7 and 9.
                            uint newTotalProduct = project.TotalProductCount + (uint)photoList.Count;
                            uint newTotalPrint = project.TotalPrintCount + (uint)photoList.Count;

                            printprojectDS.UpdatePrintProjectDataSource(printProjectId, newTotalPrint.ToString(),
                                UpdatePrintProjectDataSourceType.TotalPrintCount);
                            printprojectDS.UpdatePrintProjectDataSource(printProjectId, newTotalProduct.ToString(),
                                UpdatePrintProjectDataSourceType.TotalProductCount);

                            // Cost is the stored price plus the per-size unit price times the
                            // photo count, with the unit price looked up by (int)printSize; for
                            // example, 10.0 plus 3 photos at 1.5 gives 14.5, or the PriceKodak
                            // figure when the project is KeDa.
                            double newTotalCost = Convert.ToDouble(project.TotalPrice) + (FManagerDatas.sg_PhotoPrintParamItemList[(int)printSize].PriceFuji * photoList.Count);
                            if (PaperType.KeDa == sPapertype)
                            {
                                newTotalCost = Convert.ToDouble(project.TotalPrice) + (FManagerDatas.sg_PhotoPrintParamItemList[(int)printSize].PriceKodak * photoList.Count);
                            }

                            // The net-photo flag and user name are set only when this batch held a
                            // net-album photo; an earlier Contain flag is never cleared here.
                            if (ContainNetPhoto.Contain == isContainNetPhoto)
                            {
                                project.sContainNetPhoto = ((int)isContainNetPhoto).ToString();
                                project.NetUserName = sAccountName;
                            }

                            // The data source gets the new totals before the project object does,
                            // so an exception before this point leaves the project's stored totals
                            // unchanged.
                            printprojectDS.UpdatePrintProjectDataSource(printProjectId, newTotalCost.ToString(),
                                UpdatePrintProjectDataSourceType.TotalCost);


                            project.TotalProductCount = newTotalProduct;
                            project.TotalPrintCount = newTotalPrint;
                            project.TotalPrice = newTotalCost;

                            // Persists the whole project, including the new cart, to the XML
                            // store.
                            printprojectMana.UpdatePrintProject(printProjectId, project, UpdatePrintProjectXMLType.AllExceptId);
                        }
                        catch (Exception e)
                        {
                            // Any failure in the update step is logged and reported as false, with
                            // whatever cart changes were made above left in place.
                            PhoebeGlobalTrace.WriteMsgLog(e.Message, true);
                            return false;
                        }

                        return true;
                    }
                }

                // Reached when no project guid equals printProjectId.
                return false;
            }
        }

        // Update project
        public void UpdateAllinfo(PrintProjectXML project)
        {
            // Pushes every field except the id into both stores, XML first.
            printprojectMana.UpdatePrintProject(project.guid, project, UpdatePrintProjectXMLType.AllExceptId);
            printprojectDS.UpdatePrintProjectDataSource(project.guid, project, UpdatePrintProjectDataSourceType.AllExceptId);
        }

        //Update project name
        public bool UpdatePrintProjectName(string sProjectGuid, string sNewName)
        {
            // Renames the project in both stores and always returns true.
            printprojectMana.UpdatePrintProject(sProjectGuid, sNewName, UpdatePrintProjectXMLType.Name);
            printprojectDS.UpdatePrintProjectDataSource(sProjectGuid, sNewName, UpdatePrintProjectDataSourceType.Name);
            return true;
        }
        /// <summary>
        /// Writes the order number into both stores under the OrderName field kind and always
        /// returns true.
        /// </summary>
        public bool UpdatePrintProjectOrderNumber(string sProjectGuid, string OrderNumber)
        {
            printprojectMana.UpdatePrintProject(sProjectGuid, OrderNumber, UpdatePrintProjectXMLType.OrderName);
            printprojectDS.UpdatePrintProjectDataSource(sProjectGuid, OrderNumber, UpdatePrintProjectDataSourceType.OrderName);
            return true;
        }
        /// <summary>
        /// Updates only the XML store; the data source is not told of this change.
        /// </summary>
        public bool UpdatePrintProjectIsAnonywithYXP(string sProjectGuid, string sAnonywithYXP)
        {
            printprojectMana.UpdatePrintProject(sProjectGuid, sAnonywithYXP, UpdatePrintProjectXMLType.IsAnonywithYXP);
            return true;
        }

        // Update Project ExcuteState
        public bool UpdatePrintProjectExcuteState(string sProjectGuid, PrintProjectExecuteStates ExcuteState)
        {
            // The state is stored in both places as its integer value in text, which
            // GetUpdateState parses back.
            printprojectMana.UpdatePrintProject(sProjectGuid, ((int)ExcuteState).ToString(), UpdatePrintProjectXMLType.ExecuteState);
            printprojectDS.UpdatePrintProjectDataSource(sProjectGuid, ((int)ExcuteState).ToString(), UpdatePrintProjectDataSourceType.ExecuteState);
            return true;
        }

        // Update Project TotalInfo
        public bool UpdatePrintProjectTotalInfo(string sProjectGuid, string sTotalProductCount,
                                                                     string sTotalPrintCount, string sTotalCost)
        {
            // The three totals are stored exactly as given as strings, XML first and then the data
            // source, with no parsing or range check.
            printprojectMana.UpdatePrintProject(sProjectGuid, sTotalPrintCount, UpdatePrintProjectXMLType.TotalPrintCount);
            printprojectMana.UpdatePrintProject(sProjectGuid, sTotalProductCount, UpdatePrintProjectXMLType.TotalProductCount);
            printprojectMana.UpdatePrintProject(sProjectGuid, sTotalCost, UpdatePrintProjectXMLType.TotalCost);

            printprojectDS.UpdatePrintProjectDataSource(sProjectGuid, sTotalPrintCount, UpdatePrintProjectDataSourceType.TotalPrintCount);
            printprojectDS.UpdatePrintProjectDataSource(sProjectGuid, sTotalProductCount, UpdatePrintProjectDataSourceType.TotalProductCount);
            printprojectDS.UpdatePrintProjectDataSource(sProjectGuid, sTotalCost, UpdatePrintProjectDataSourceType.TotalCost);
            return true;
        }

        /// <summary>
        /// Updates only the XML store and always returns true.
        /// </summary>
        public bool UpdatePrintProjectPphoto(string sProjectGuid, string sPphoto)
        {
            printprojectMana.UpdatePrintProject(sProjectGuid, sPphoto, UpdatePrintProjectXMLType.Pphoto);

            return true;
        }

        /// <summary>
        /// Updates only the XML store and always returns true.
        /// </summary>
        public bool UpdatePrintProjectYXPUserName(string sProjectGuid, string sYXPUserName)
        {
            printprojectMana.UpdatePrintProject(sProjectGuid, sYXPUserName, UpdatePrintProjectXMLType.YXPuserName);

            return true;
        }

        /// <summary>
        /// Updates only the XML store; GetPurchaseorDetailURL later reads this value back.
        /// </summary>
        public bool UpdatePrintProjectURL(string sProjectGuid, string sURL)
        {
            printprojectMana.UpdatePrintProject(sProjectGuid, sURL, UpdatePrintProjectXMLType.URL);

            return true;
        }

        /// <summary>
        /// Reads the cookie string kept on the XML project list.
        /// </summary>
        public string GetCookies()
        {
            return this.printprojectMana.printPhotoProjectlist.Cookies;
        }

        /// <summary>
        /// Hands the cookies to the XML manager's SetAnonyCookies.
        /// </summary>
        public void SetCookies(string cookies)
        {
            this.printprojectMana.SetAnonyCookies(cookies);
        }

        /// <summary>
        /// 获取某个工程
        /// </summary>
        /// <param name="id"></param>
        /// <returns>工程</returns>
        public PrintProjectXML GetProjectByID(string id)
        {
            // Compares each project's guid string with id and returns the first match, or null
            // when none matches.
            lock (this.m_locker)
            {
                foreach (PrintProjectXML pri in this.printprojectMana.printPhotoProjectlist.m_PrintProjectlist)
                {
                    if (pri.guid.ToString() == id)
                    {
                        return pri;
                    }
                }
                return null;
            }
        }

        public PrintProjectExecuteStates GetUpdateState(string id)
        {
            lock (this.m_locker)
            {
                try
                {
                    PrintProjectXML xml = this.GetProjectByID(id);
                    if (xml != null)
                    {
                        // ExcuteState is text, so a value that is not a number throws here, is
                        // logged, and the method returns None, the same result as a missing
                        // project.
                        return (PrintProjectExecuteStates)Convert.ToInt32(xml.ExcuteState);
                    }
                }
                catch (Exception ex)
                {
                    PhoebeGlobalTrace.WriteMsgLog(ex.Message, true);
                }
                return PrintProjectExecuteStates.None;
            }
        }

        /// <summary>
        /// 获取订单的URL
        /// </summary>
        /// <param name="id"></param>
        /// <returns>URL</returns>
        public string GetPurchaseorDetailURL(string id)
        {
            lock (this.m_locker)
            {
                try
                {
                    // Returns the stored URL of the project, or an empty string when the project
                    // is missing or a conversion throws.
                    PrintProjectXML xml = this.GetProjectByID(id);
                    if (xml != null)
                    {
                        if (Convert.ToInt16(xml.ExcuteState) == (int)PrintProjectExecuteStates.WaitPay && Convert.ToInt16(xml.isAnonyCommuniwithYXP) == (int)AnonyorUserCommuniwithYXP.User &&
                            string.IsNullOrEmpty(xml.URL))
                        {
                        }
                        // The URL is returned as stored even when it is empty.
                        return xml.URL;
                    }
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    PhoebeGlobalTrace.WriteMsgLog(ex.Message, true);
                }
                return string.Empty;
            }
        }

        //get the paper Type of a project
        public PaperType GetPhotoPaperType(string projectId)
        {
            // The first cart of the matching project with type 10 or more decides KeDa; the result
            // is FuShi when no cart qualifies or no project matches.
            lock (this.m_locker)
            {
                foreach (PrintProjectXML project in printprojectMana.printPhotoProjectlist.m_PrintProjectlist)
                {
                    if (projectId == project.guid.ToString())
                    {
                        foreach (PrintPhotoCart temCart in project.Carts)
                        {
                            if (temCart.type >= 10)
                            {
                                return PaperType.KeDa;
                            }
                        }
                    }
                }
                return PaperType.FuShi;

            }
        }

        //Delete the photo in the project
        public void DeletePhoto(string photosPath)
        {
            // The lock covers the whole walk over all projects, including every
            // DeletePhotoinPrintProject call made from here.
            lock (this.m_locker)
            {
                foreach (PrintProjectXML printproject in this.printprojectMana.printPhotoProjectlist.m_PrintProjectlist)
                {
                    foreach (PrintPhotoCart cart in printproject.Carts)
                    {
                        // Each pass removes every product of the photo from all carts of the
                        // project, so later passes for that project find nothing more to remove.
                        DeletePhotoinPrintProject(photosPath, printproject);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the project's lock only briefly inside GetPhotoPaperType; the cart walk and total
        /// updates here run outside it unless the caller holds the lock.
        /// </summary>
        public void DeletePhotoinPrintProject(string photosPath, PrintProjectXML printproject)
        {

            PrintPhotoProduct product = null;
            // total_p counts removed products, total_n sums their print counts, and total_c sums
            // their price.
            UInt32 total_p = 0;
            int total_n = 0;
            double total_c = 0;

            // The paper type is the whole project's, so a Kodak cart after this photo's cart counts.
            PaperType sPapertype = GetPhotoPaperType(printproject.guid);
            foreach (PrintPhotoCart cart in printproject.Carts)
            {
                if (cart.type >= 10)
                {
                    sPapertype = PaperType.KeDa;
                }
                
                // Walks from the end so removing entries does not skip products not yet visited.
                for (int index = cart.m_printphotoproducts.Count - 1; index >= 0; index--)
                {
                    product = cart.m_printphotoproducts[index];
                    if (photosPath == product.oriFilaPath)
                    {
                        // Each removed product is charged at the unit price for its cart's size
                        // times its count; for example, a count of 2 in a cart of type 12 at a
                        // unit price of 0.5 gives 1.0.
                        total_n += Convert.ToInt32(product.count);
                        PhotoSize sSize=GetPhotoSizebyProductType(cart.type);

                        if (PaperType.KeDa == sPapertype)
                        {
                            total_c += FManagerDatas.sg_PhotoPrintParamItemList[(int)sSize].PriceKodak * Convert.ToInt32(product.count);
                        }
                        else
                        {
                            total_c += FManagerDatas.sg_PhotoPrintParamItemList[(int)sSize].PriceFuji * Convert.ToInt32(product.count);
                        }

                        // Removes the product from the cart; total_p goes up once per removed
                        // product whatever its count.
                        cart.m_printphotoproducts.Remove(product);
                        total_p++;
                    }

                }
          


            }       
            
            // Removed counts above the stored totals take them to zero instead of wrapping around.
            total_p = Math.Min(total_p, printproject.TotalProductCount);
            total_n = (int)Math.Min((UInt32)total_n, printproject.TotalPrintCount);
            // For example, totals of 5 products, 7 prints and 3.5 less 1 product, 2 prints and 1.0
            // give 4, 5 and 2.5.
            printproject.TotalProductCount = printproject.TotalProductCount - total_p;
            printproject.TotalPrintCount = printproject.TotalPrintCount - (UInt32)total_n;
            printproject.TotalPrice = printproject.TotalPrice - total_c;
            

            // The counts are unsigned, so "<= 0" means zero; if any one total reaches zero or the
            // price drops to zero or below, all three are reset to zero together.
            if (printproject.TotalProductCount <= 0 || printproject.TotalPrintCount <= 0 || printproject.TotalPrice <= 0)
            {
                printproject.TotalProductCount = 0;
                printproject.TotalPrintCount = 0;
                printproject.TotalPrice = 0;
            }


            // Writes the new totals as strings into both the XML store and the data source.
            UpdatePrintProjectTotalInfo(printproject.guid,
                                         printproject.TotalProductCount.ToString(),
                                         printproject.TotalPrintCount.ToString(),
                                         printproject.TotalPrice.ToString());
        }

        //根据type得到PhotoSize
        public PhotoSize GetPhotoSizebyProductType(int encodeType)
        {
            // Types of 10 or more carry the paper flag and map back by subtracting 10, so 13 gives
            // PhotoSize 3; smaller types are cast as they are.
            if (encodeType >= 10)
            {
                return (PhotoSize)(encodeType - 10);
            }

            else
            {
                return (PhotoSize)encodeType;
            }
        }

        /// <summary>
        /// Rewrites every product whose source path equals oriPhotoPath to desPhotoPath, across all
        /// carts of all projects, under the shared lock.
        /// </summary>
        public void PastePhotosinPrintProject(string oriPhotoPath, string desPhotoPath)
        {
            PrintPhotoProduct product = null;

            lock (this.m_locker)
            {
                foreach (PrintProjectXML printproject in this.printprojectMana.printPhotoProjectlist.m_PrintProjectlist)
                {
                    foreach (PrintPhotoCart cart in printproject.Carts)
                    {
                        for (int index = cart.m_printphotoproducts.Count - 1; index >= 0; index--)
                        {
                            product = cart.m_printphotoproducts[index];
                            if (oriPhotoPath == product.oriFilaPath)
                            {
                                // Only the path changes; the product's count, size and stored
                                // totals stay as they were.
                                product.oriFilaPath = desPhotoPath;
                            }

                        }

                    }

                    // Each project is written back to the XML store once its carts are walked,
                    // whether or not any path changed; the data source is not updated.
                    printprojectMana.UpdatePrintProject(printproject.guid, printproject, UpdatePrintProjectXMLType.AllExceptId);
                }

            }

        }
    }
}
