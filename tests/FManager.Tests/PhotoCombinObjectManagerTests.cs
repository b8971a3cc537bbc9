/*
 * Checks the shared PhotoCombinObjectManager through the photo objects it tracks. Building a
 * BasketPhoto and a RightShowPhoto for one file path makes both reachable from one combined entry.
 * Delete clears one side of that entry, and DeletePhotoCombinObject removes the whole entry. Local
 * entries and web entries are looked up separately. A last test sets the id and album type of the
 * static shown-album list.
 */
using System.IO;
using Com.Zenvalor.Phoebe.FManager;
using Com.Zenvalor.Phoebe.PhoebeGlobal;
using Xunit;

namespace FManager.Tests
{
    public class PhotoCombinObjectManagerTests
    {
        /// <summary>
        /// The manager is one shared instance, so entries made by one test stay there for the next;
        /// each test uses its own path so earlier entries don't match.
        /// </summary>
        private readonly PhotoCombinObjectManager m_Manager = PhotoCombinObjectManager.UniqueInstance;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own temp folder; the
        /// tests never write this file, so the photos point at a file that does not exist.
        /// </summary>
        private readonly string m_Path = Path.Combine(TestPaths.NewTempDir(), "missing.jpg");

        [Fact]
        public void BasketAndRightPhotoOfOnePhotoAreFoundTogether()
        {
            var basket = new BasketPhoto(m_Path, AlbumType.Local);
            var right = new RightShowPhoto(m_Path, AlbumType.Chosee, "");

            // The lookup uses a separate Photo built from the same path, so a match does not rest
            // on passing the basket object itself.
            PhotoCombinObject combin = m_Manager.GetPhotoCombinObject(new Photo(m_Path, AlbumType.Local));

            Assert.Same(basket, combin.m_BasketPhoto);
            Assert.Same(right, combin.m_RightShowPhoto);
            Assert.Same(right, m_Manager.GetRightPhoto(basket.PhotoProperty));
        }

        [Fact]
        public void DeleteDropsOneAssociationAndDeletePhotoCombinObjectAll()
        {
            var basket = new BasketPhoto(m_Path, AlbumType.Local);
            var right = new RightShowPhoto(m_Path, 0, AlbumType.LifeRecord);

            // Deleting with the Basket type clears only the basket side; the right-side photo of
            // the same entry is still found afterwards.
            m_Manager.Delete(basket.PhotoProperty, DeletePhotoType.Basket);

            Assert.Null(m_Manager.GetPhotoCombinObject(basket.PhotoProperty).m_BasketPhoto);
            Assert.Same(right, m_Manager.GetRightPhoto(basket.PhotoProperty));

            // Removing the entry through the right photo's property also removes the basket
            // lookup, so the next calls return null and not an empty combined object.
            m_Manager.DeletePhotoCombinObject(right.PhotoProperty);

            Assert.Null(m_Manager.GetPhotoCombinObject(basket.PhotoProperty));
            Assert.Null(m_Manager.GetRightPhoto(basket.PhotoProperty));
        }

        [Fact]
        public void LocalAndWebPhotosAreKeptApart()
        {
            var local = new BasketPhoto(m_Path, AlbumType.Local);
            // Same web id 42 as the next photo but a different path, so web lookups can be told
            // apart from path-based local ones.
            var web = new BasketPhoto(m_Path, AlbumType.Web, 42);
            var otherWeb = new BasketPhoto(m_Path + "2", AlbumType.Web, 42);

            Assert.Same(local, m_Manager.GetPhotoCombinObject(local.PhotoProperty).m_BasketPhoto);
            // Looking up the first web photo returns the second one, built later with the same id
            // 42, while the local photo on the same path is still found.
            Assert.Same(otherWeb, m_Manager.GetPhotoCombinObject(web.PhotoProperty).m_BasketPhoto);
        }

        [Fact]
        public void SetIDInPhotoShowMarksTheShownAlbum()
        {
            // Replaces the static list so values set by earlier tests cannot leak into the
            // assertions.
            FManagerDatas.s_lstPhotosShow = new PhotosShowList();

            PhotoListOperations.SetIDInPhotoShow("folder-1", AlbumType.Local);

            Assert.Equal("folder-1", FManagerDatas.s_lstPhotosShow.ID);
            Assert.Equal(AlbumType.Local, FManagerDatas.s_lstPhotosShow.AlbumType);
        }
    }
}
