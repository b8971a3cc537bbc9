/*
 * Runs the shared PrintProjectOperationManager against XML files in a temp folder and checks what
 * it keeps in its saved projects and in the display data source. Every test starts from one saved
 * project "p1". Tests then add photos by size and check counts, prices, carts, the net-album URLs
 * and the crop of each print. They also delete and relink photos, reload the display, and read
 * back state, URL, paper type and cookies. Prices worked out from the assertions are 0.5 for a
 * six-inch print, 0.75 for a six-inch print once a KeDa cart is present, and 1.5 for a seven-inch
 * print.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Com.Zenvalor.Phoebe.FManager;
using Com.Zenvalor.Phoebe.PhoebeGlobal;
using Xunit;

namespace FManager.Tests
{
    public class PrintProjectOperationManagerTests
    {
        /// <summary>
        /// A fresh folder per test instance, holding both the XML files and the generated pictures.
        /// </summary>
        private readonly string m_Dir = TestPaths.NewTempDir();
        private readonly PrintProjectOperationManager m_Manager = PrintProjectOperationManager.UniqueInstance;
        private readonly PrintProjectDataSource m_DataSource = new PrintProjectDataSource();
        private readonly PrintProjectXML m_Project = new PrintProjectXML { guid = "p1", Name = "Prints" };

        /// <summary>
        /// Order matters: the XML paths and the net-album store are set before
        /// InitDisplayPrintProject loads anything, and "p1" is saved last so every test starts with
        /// one project.
        /// </summary>
        public PrintProjectOperationManagerTests()
        {
            // Points the static print-project path at this test's folder, so reads and writes stay
            // inside it.
            XmlFilePathes.s_PrintPhotoXmlPath = Path.Combine(m_Dir, XmlFileNames.m_sPrintPhotoFileName);
            XmlFilePathes.s_NetAlbumXmlPath = Path.Combine(m_Dir, XmlFileNames.m_sNetAlbumFileName);
            // A new net-album store is built after its path is set; the net-album test builds
            // another one once it has written that file.
            FManagerDatas.m_NetAlbumXMLManage = new NetAlbumXMLManage();
            m_Manager.printprojectDS = m_DataSource;
            m_Manager.InitDisplayPrintProject();
            m_Manager.SavePrintProject(m_Project);
        }

        /// <summary>
        /// Every photo is an 80x40 landscape PNG, so the only thing that changes between calls is
        /// the file name.
        /// </summary>
        private List<RightShowPhoto> Photos(AlbumType albumType, params string[] names)
        {
            var photos = new List<RightShowPhoto>();
            foreach (string name in names)
            {
                photos.Add(new RightShowPhoto(Picture(name, 80, 40), 0, albumType));
            }
            return photos;
        }

        private string Picture(string name, int width, int height)
        {
            return TestPaths.Picture(m_Dir, name, width, height);
        }

        /// <summary>
        /// Returns the display row with the given project id, or null if the data source has none.
        /// </summary>
        private PrintProject Shown(string guid)
        {
            foreach (PrintProject project in m_DataSource)
            {
                if (project.PrintProjectId == guid)
                {
                    return project;
                }
            }
            return null;
        }

        [Fact]
        public void SavingANewProjectThenTheSameGuidUpdatesIt()
        {
            // The first save of guid "p2" reports New; a second save with the same guid reports
            // Update and replaces the name in both the display and the stored project.
            Assert.Equal(SaveNeworUpdate.New, m_Manager.SavePrintProject(new PrintProjectXML { guid = "p2", Name = "First" }));
            Assert.Equal(SaveNeworUpdate.Update, m_Manager.SavePrintProject(new PrintProjectXML { guid = "p2", Name = "Second" }));

            Assert.Equal("Second", Shown("p2").Name);
            Assert.Equal("Second", m_Manager.GetProjectByID("p2").Name);
            // Two rows: the "p1" from the constructor plus "p2"; the update did not add a third.
            Assert.Equal(2, m_DataSource.Count);

            // With no data source, saving reports No.
            m_Manager.printprojectDS = null;
            Assert.Equal(SaveNeworUpdate.No, m_Manager.SavePrintProject(new PrintProjectXML { guid = "p3" }));
        }

        [Fact]
        public void AddingPhotosUpdatesTotalsAndKeepsOneCartPerSize()
        {
            // Two calls for the same size go into one cart. A call for an unknown project id
            // returns false and adds nothing.
            Assert.True(m_Manager.AddPhotototPhotoProject("p1", Photos(AlbumType.Local, "a.png", "b.png"), PhotoSize.SixInch, "me"));
            Assert.True(m_Manager.AddPhotototPhotoProject("p1", Photos(AlbumType.Local, "c.png"), PhotoSize.SixInch, "me"));
            Assert.False(m_Manager.AddPhotototPhotoProject("nope", Photos(AlbumType.Local, "d.png"), PhotoSize.SixInch, "me"));

            Assert.Equal(3u, m_Project.TotalProductCount);
            Assert.Equal(3u, m_Project.TotalPrintCount);
            // Three six-inch prints cost 1.5 in total, which is 0.5 each.
            Assert.Equal(1.5, m_Project.TotalPrice);
            // The display row holds the totals as strings, so the price is compared with 1.5
            // formatted in the current culture.
            Assert.Equal(new[] { "3", "3", 1.5.ToString() }, new[] { Shown("p1").TotalProductCount, Shown("p1").TotalPrintCount, Shown("p1").TotalCost });
            Assert.Single(m_Project.Carts);
            Assert.Equal(3, m_Project.Carts[0].m_printphotoproducts.Count);
            // Only local photos were added, so the net-photo marker is never set.
            Assert.Null(m_Project.sContainNetPhoto);
        }

        [Fact]
        public void KodakCartSwitchesThePrice()
        {
            // A cart whose type is 10 plus a size is a KeDa cart; adding one makes the project
            // report KeDa paper.
            m_Project.AddItem(new PrintPhotoCart { type = 10 + (int)PhotoSize.SevenInch });
            Assert.Equal(PaperType.KeDa, m_Manager.GetPhotoPaperType("p1"));

            m_Manager.AddPhotototPhotoProject("p1", Photos(AlbumType.Local, "a.png", "b.png"), PhotoSize.SixInch, "me");

            // With a KeDa cart present, two six-inch prints cost 1.5, which is 0.75 each instead
            // of 0.5.
            Assert.Equal(1.5, m_Project.TotalPrice);
            // The six-inch photos get a new cart with the plain size type after the KeDa cart, and
            // are not merged into it.
            Assert.Equal((int)PhotoSize.SixInch, m_Project.Carts[1].type);
        }

        [Fact]
        public void KodakCartAfterTheSizesCartPricesAddedAndDeletedPhotos()
        {
            // One print is added at 0.5 before the KeDa cart exists.
            m_Manager.AddPhotototPhotoProject("p1", Photos(AlbumType.Local, "a.png"), PhotoSize.SixInch, "me");
            m_Project.AddItem(new PrintPhotoCart { type = 10 + (int)PhotoSize.SevenInch });
            List<RightShowPhoto> photos = Photos(AlbumType.Local, "b.png", "c.png");

            m_Manager.AddPhotototPhotoProject("p1", photos, PhotoSize.SixInch, "me");
            // The price depends on the paper type at the time of each add: 0.5 + 2 × 0.75 = 2.0.
            Assert.Equal(0.5 + 2 * 0.75, m_Project.TotalPrice);

            m_Manager.DeletePhotoinPrintProject(photos[0].PhotoProperty.FilePath, m_Project);
            // Deleting one of the later photos takes off the KeDa price: 2.0 − 0.75 = 1.25.
            Assert.Equal(0.5 + 0.75, m_Project.TotalPrice);
        }

        [Fact]
        public void NetAlbumPhotoGetsItsUrlsAndMarksTheProject()
        {
            // Builds a net-album file with photos 41 and 42, each with four URLs, so the lookup
            // has to pick id 42.
            XmlDocument doc = XmlHelper.CreateXmlDocument("NetAlbums");
            XmlNode album = XmlHelper.AddNode(doc.DocumentElement, XmlConstStringDefine.sNet_AlbumElement);
            foreach (string id in new[] { "41", "42" })
            {
                XmlNode photo = XmlHelper.AddNode(album, XmlConstStringDefine.sNet_PhotoElement);
                XmlHelper.SetAttributeValue(photo, XmlConstStringDefine.sNet_PhotoElement_PhotoIDAttribute, id);
                XmlHelper.SetAttributeValue(photo, XmlConstStringDefine.sNet_PhotoElement_TFURLAttribute, "h/t" + id + ".jpg");
                XmlHelper.SetAttributeValue(photo, XmlConstStringDefine.sNet_PhotoElement_MFURLAttribute, "h/m" + id + ".jpg");
                XmlHelper.SetAttributeValue(photo, XmlConstStringDefine.sNet_PhotoElement_OFURLAttribute, "h/o" + id + ".jpg");
                XmlHelper.SetAttributeValue(photo, XmlConstStringDefine.sNet_PhotoElement_SFURLAttribute, "h/s" + id + ".jpg");
            }
            doc.Save(XmlFilePathes.s_NetAlbumXmlPath);
            // Rebuilt after the file is saved, so the store reads the new file.
            FManagerDatas.m_NetAlbumXMLManage = new NetAlbumXMLManage();
            var photos = new List<RightShowPhoto> { new RightShowPhoto(Picture("n.png", 80, 40), 0, AlbumType.NetAlbum, 42) };

            m_Manager.AddPhotototPhotoProject("p1", photos, PhotoSize.SixInch, "netuser");

            PrintImageInfo image = m_Project.Carts[0].m_printphotoproducts[0].info.pages.pageinfo.image;
            Assert.Equal(new[] { "http://h/t42.jpg", "http://h/m42.jpg", "http://h/o42.jpg", "http://h/s42.jpg" }, new[] { image.SFURL, image.MFURL, image.OFURL, image.CSFURL });
            Assert.Equal(42, image.photoid);
            // A net-album photo marks the project as containing net photos and stores the net user
            // name on both the project and the product.
            Assert.Equal(((int)ContainNetPhoto.Contain).ToString(), m_Project.sContainNetPhoto);
            Assert.Equal("netuser", m_Project.NetUserName);
            Assert.Equal("netuser", m_Project.Carts[0].m_printphotoproducts[0].netUserName);
        }

        [Fact]
        public void DeletingAPhotoLowersTheTotals()
        {
            List<RightShowPhoto> photos = Photos(AlbumType.Local, "a.png", "b.png");
            // Two seven-inch prints cost 3.0 in total.
            m_Manager.AddPhotototPhotoProject("p1", photos, PhotoSize.SevenInch, "me");

            m_Manager.DeletePhotoinPrintProject(photos[0].PhotoProperty.FilePath, m_Project);

            Assert.Equal(new[] { 1u, 1u }, new[] { m_Project.TotalProductCount, m_Project.TotalPrintCount });
            // After one delete the counts drop to 1 and the price to 3.0 − 1.5 = 1.5.
            Assert.Equal(1.5, m_Project.TotalPrice);
            Assert.Equal("1", Shown("p1").TotalProductCount);
            Assert.Single(m_Project.Carts[0].m_printphotoproducts);
        }

        [Fact]
        public void TotalsResetToZeroWhenOneReachesZero()
        {
            List<RightShowPhoto> photos = Photos(AlbumType.Local, "a.png", "b.png");
            m_Manager.AddPhotototPhotoProject("p1", photos, PhotoSize.SevenInch, "me");
            // Forces the price down to one print's worth while the counts still say two.
            m_Project.TotalPrice = 1.5;

            m_Manager.DeletePhotoinPrintProject(photos[0].PhotoProperty.FilePath, m_Project);

            // The delete takes the price from 1.5 to 0, and the counts are zeroed as well, even
            // though they would only have dropped to 1.
            Assert.Equal(new[] { 0u, 0u }, new[] { m_Project.TotalProductCount, m_Project.TotalPrintCount });
            Assert.Equal(0, m_Project.TotalPrice);
            Assert.Equal("0", Shown("p1").TotalCost);
        }

        [Fact]
        public void PastingRelinksProductsAndReloadingShowsTheSavedProjects()
        {
            List<RightShowPhoto> photos = Photos(AlbumType.Local, "a.png");
            m_Manager.AddPhotototPhotoProject("p1", photos, PhotoSize.SixInch, "me");
            // Relinks every product that has the old original path to the new one.
            m_Manager.PastePhotosinPrintProject(photos[0].PhotoProperty.FilePath, "/moved/a.png");

            // A new, empty data source: InitDisplayPrintProject fills it again from the saved XML,
            // so the assertions check what was written to disk.
            var fresh = new PrintProjectDataSource();
            m_Manager.printprojectDS = fresh;
            m_Manager.InitDisplayPrintProject();

            Assert.Equal("/moved/a.png", m_Manager.GetProjectByID("p1").Carts[0].m_printphotoproducts[0].oriFilaPath);
            // Only "p1" exists in this test's folder, so the reload shows one row with its saved
            // name and count.
            Assert.Single(fresh);
            Assert.Equal("Prints", fresh[0].Name);
            Assert.Equal("1", fresh[0].TotalProductCount);
        }

        [Fact]
        public void StateUrlPaperTypeAndCookies()
        {
            m_Manager.UpdatePrintProjectExcuteState("p1", PrintProjectExecuteStates.WaitPay);
            m_Manager.UpdatePrintProjectURL("p1", "http://shop/order");
            m_Manager.SetCookies("sid=1");

            Assert.Equal(PrintProjectExecuteStates.WaitPay, m_Manager.GetUpdateState("p1"));
            Assert.Equal(((int)PrintProjectExecuteStates.WaitPay).ToString(), Shown("p1").ExecuteState);
            // An unknown id gives None for the state and an empty string for the URL.
            Assert.Equal(PrintProjectExecuteStates.None, m_Manager.GetUpdateState("nope"));
            Assert.Equal("http://shop/order", m_Manager.GetPurchaseorDetailURL("p1"));
            Assert.Equal("", m_Manager.GetPurchaseorDetailURL("nope"));
            // FuShi paper when the project has no KeDa cart.
            Assert.Equal(PaperType.FuShi, m_Manager.GetPhotoPaperType("p1"));
            // The cookie set earlier is still there after the display is reloaded.
            m_Manager.InitDisplayPrintProject();
            Assert.Equal("sid=1", m_Manager.GetCookies());
        }

        [Fact]
        public void LandscapeAndPortraitPhotosAreCroppedToThePrint()
        {
            // An 80x40 landscape picture and a 40x80 portrait picture, each going into a different
            // print size.
            var landscape = new RightShowPhoto(Picture("wide.png", 80, 40), 0, AlbumType.Local);
            var portrait = new RightShowPhoto(Picture("tall.png", 40, 80), 0, AlbumType.Local);

            m_Manager.AddPhotototPhotoProject("p1", new List<RightShowPhoto> { landscape }, PhotoSize.SixInch, "me");
            m_Manager.AddPhotototPhotoProject("p1", new List<RightShowPhoto> { portrait }, PhotoSize.SevenInch, "me");

            Pageinfo wide = m_Project.Carts[0].m_printphotoproducts[0].info.pages.pageinfo;
            Pageinfo tall = m_Project.Carts[1].m_printphotoproducts[0].info.pages.pageinfo;
            // A six-inch page is 1500x1000 (3:2). The 80x40 picture is cropped to its full height
            // of 40, with a width of 40 × 3/2 = 60, centred at x = (80 − 60)/2 = 10.
            Assert.Equal(new[] { 1500, 1000 }, new[] { wide.Width, wide.Height });
            Assert.Equal(new[] { 10, 0, 60, 40 }, new[] { wide.image.CropX, wide.image.CropY, wide.image.CropWidth, wide.image.CropHeight });
            // A seven-inch page is 1250x1750 (5:7). The 40x80 picture keeps its width of 40, with
            // a height of 40 × 7/5 = 56, centred at y = (80 − 56)/2 = 12.
            Assert.Equal(new[] { 1250, 1750 }, new[] { tall.Width, tall.Height });
            Assert.Equal(new[] { 0, 12, 40, 56 }, new[] { tall.image.CropX, tall.image.CropY, tall.image.CropWidth, tall.image.CropHeight });
            // At 250 dpi the six-inch page is 1500/250 = 6 inches by 1000/250 = 4 inches.
            Assert.Equal(250, m_Project.Carts[0].m_printphotoproducts[0].info.pages.PrintDpi);
        }
    }
}
