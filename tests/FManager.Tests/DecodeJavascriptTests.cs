/*
 * Tests for the decoders of album and photo list scripts. Each test wraps script text in a fake
 * response, encoded as GB18030 and optionally gzipped with a matching content-encoding header. It
 * then checks the status, the records and the sort string. The expected records show relative
 * image paths turned into host-qualified URLs.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Com.Zenvalor.Phoebe.FManager;
using Com.Zenvalor.Phoebe.NetLink;
using Xunit;

namespace FManager.Tests
{
    public class DecodeJavascriptTests
    {
        /// <summary>
        /// The first album sets every field and the second only a few, so the fields it leaves out
        /// are expected as "" for Desc and 0 for Count.
        /// </summary>
        private const string Albums =
            "var g_a$100 = [{id:1,name:\"春天\",s:3,desc:\"花\",st:1,au:2,count:5,t:100,ut:200,curl:\"12/c/1.jpg\",surl:\"12/s/1.jpg\"," +
            "dmt:300,alc:4,comm:\"好\",comdmt:400,kw:\"k\",purl:\"p\"},{id:2,name:\"夏\",s:1,curl:\"ab/c/2.jpg\",surl:\"http://img9.host/s.jpg\"}];";
        private const string Photos =
            "var g_p$55 = [{id:9,s:3,ourl:\"1/o.jpg\",ow:800,oh:600,murl:\"1/m.jpg\",surl:\"1/s.jpg\",turl:\"1/t.jpg\",qurl:\"1/q.jpg\"," +
            "desc:\"湖\",t:5,com:\"cm\",comdmt:6,exif:\"e\",kw:\"k\"},{id:10,s:1,ourl:\"2/o.jpg\"}];";
        /// <summary>
        /// The sort variable has the photo variable's name plus an "s", so the decoder must tell
        /// the two apart when both are present.
        /// </summary>
        private const string Sort = "var g_p$55s = \"10,9\";";

        private static ResponseData Response(string body, bool gzip)
        {
            // Encoding the body as GB18030 makes the decode step handle the Chinese names and
            // descriptions.
            byte[] bytes = Encoding.GetEncoding("GB18030").GetBytes(body);
            if (gzip)
            {
                var packed = new MemoryStream();
                // The GZipStream is disposed before ToArray so the compressed data is complete
                // when read.
                using (var zip = new GZipStream(packed, CompressionMode.Compress))
                {
                    zip.Write(bytes, 0, bytes.Length);
                }
                bytes = packed.ToArray();
            }
            // The header value "gzip" makes the decoder decompress first. An empty value means
            // plain bytes.
            return new ResponseData { httpHead = new HttpHead { ContentEncoding = gzip ? "gzip" : "" }, ResponseDataArray = bytes };
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AlbumsListIsDecoded(bool gzip)
        {
            GetAlbumsListResult result = DecodeJavascript.DecodeGetAlbumsList(Response(Albums, gzip));

            Assert.Equal(DecodeJsStatus.Success, result.decodeJsStatus);
            Assert.Equal(2, result.AlbumInfos.Length);
            AlbumInfo first = result.AlbumInfos[0];
            Assert.Equal(1, first.Id);
            Assert.Equal("春天", first.Name);
            Assert.Equal("花", first.Desc);
            // The values come from the s, st, au, count and alc fields of the first record.
            Assert.Equal(new[] { 3, 1, 2, 5, 4 }, new[] { first.S, first.St, first.Au, first.Count, first.Alc });
            Assert.Equal(new long[] { 100, 200, 300, 400 }, new[] { first.T, first.Ut, first.Dmt, first.Comdmt });
            Assert.Equal("好", first.Comm);
            // The leading segment "12" of "12/c/1.jpg" moves into the host, giving
            // "img12.ph.photohost.example/c/1.jpg".
            Assert.Equal("img12.ph.photohost.example/c/1.jpg", first.Curl);
            Assert.Equal("img12.ph.photohost.example/s/1.jpg", first.Surl);
            AlbumInfo second = result.AlbumInfos[1];
            // The leading segment "ab" becomes the host "img.bimg.photohost.example", and
            // "/c/2.jpg" is kept.
            Assert.Equal("img.bimg.photohost.example/c/2.jpg", second.Curl);
            Assert.Equal("img9.host/s.jpg", second.Surl);
            Assert.Equal("", second.Desc);
            Assert.Equal(0, second.Count);
        }

        [Fact]
        public void AlbumsBodyWithoutTheVariableOrWithABrokenScript()
        {
            // A script without the album variable decodes as Success with null records, while a
            // cut-off array gives Failed.
            GetAlbumsListResult empty = DecodeJavascript.DecodeGetAlbumsList(Response("var other = 1;", false));
            GetAlbumsListResult broken = DecodeJavascript.DecodeGetAlbumsList(Response("var g_a$1 = [{id:1,", false));

            Assert.Equal(DecodeJsStatus.Success, empty.decodeJsStatus);
            Assert.Null(empty.AlbumInfos);
            Assert.Equal(DecodeJsStatus.Failed, broken.decodeJsStatus);
        }

        [Fact]
        public void ListsAreReadAsDataAndTheScriptAroundThemIsNotRun()
        {
            // Each script ends with a call to a function that is never defined, yet decoding still
            // succeeds. This shows the arrays are read as data and the call is not run.
            GetAlbumsListResult albums = DecodeJavascript.DecodeGetAlbumsList(Response(Albums + "showAlbums(g_a$100);", false));
            GetPhotosListResult photos = DecodeJavascript.DecodeGetPhotosList(Response(Photos + "showPhotos(g_p$55);", false));
            GetPhotosListResult sorted = DecodeJavascript.DecodeGetPhotosList(Response(Sort + Photos + "showPhotos(g_p$55);", false));

            Assert.Equal(DecodeJsStatus.Success, albums.decodeJsStatus);
            Assert.Equal("春天", albums.AlbumInfos[0].Name);
            Assert.Equal(DecodeJsStatus.Success, photos.decodeJsStatus);
            Assert.Equal(2, photos.PhotoInfos.Length);
            Assert.Equal("10,9", sorted.Sort);
            // The sort "10,9" is returned separately, and PhotoInfos keeps the source order, so
            // photo 9 stays first.
            Assert.Equal(9, sorted.PhotoInfos[0].Id);
        }

        [Fact]
        public void PhotosListIsDecoded()
        {
            GetPhotosListResult result = DecodeJavascript.DecodeGetPhotosList(Response(Photos, false));

            Assert.Equal(DecodeJsStatus.Success, result.decodeJsStatus);
            // Without a sort variable, Sort is null.
            Assert.Null(result.Sort);
            Assert.Equal(2, result.PhotoInfos.Length);
            PhotoInfo photo = result.PhotoInfos[0];
            Assert.Equal(9, photo.Id);
            Assert.Equal(new[] { 800, 600 }, new[] { photo.Ow, photo.Oh });
            Assert.Equal("img1.ph.photohost.example/o.jpg", photo.Ourl);
            Assert.Equal("img1.ph.photohost.example/t.jpg", photo.Turl);
            Assert.Equal("湖", photo.Desc);
            Assert.Equal("cm", photo.Comm);
            Assert.Equal("img2.bimg.photohost.example/o.jpg", result.PhotoInfos[1].Ourl);
        }

        [Fact]
        public void SortVariableAloneGivesTheSort()
        {
            GetPhotosListResult result = DecodeJavascript.DecodeGetPhotosList(Response(Sort, true));

            Assert.Equal(DecodeJsStatus.Success, result.decodeJsStatus);
            Assert.Equal("10,9", result.Sort);
            // A script that holds only the sort string gives null PhotoInfos, not an empty array.
            Assert.Null(result.PhotoInfos);
        }

        [Fact]
        public void SortAndPhotosTogether()
        {
            GetPhotosListResult result = DecodeJavascript.DecodeGetPhotosList(Response(Sort + Photos, false));

            Assert.Equal("10,9", result.Sort);
            Assert.Equal(2, result.PhotoInfos.Length);
            Assert.Equal(10, result.PhotoInfos[1].Id);
        }
    }
}
