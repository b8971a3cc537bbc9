/*
 * Round-trips a map object through FileManager in a fresh temp folder. The tests check that
 * CreateJsonFile returns the name on success and a message when the name is taken. Names that
 * leave the folder throw UnauthorizedAccessException.
 */
using System;
using System.IO;
using Com.Zenvalor.Phoebe.FManager;
using Xunit;

namespace FManager.Tests
{
    public class FileMgrTests
    {
        [Fact]
        public void JsonFileRoundTripsAMapObject()
        {
            string dir = TestPaths.NewTempDir();

            // The name "map" is given without an extension. The next test shows the file is stored
            // as "map.json".
            string name = FileManager.CreateJsonFile("{\"FromDate\":\"2020-01-01\",\"Location\":\"Beijing\"}", "map", dir);
            MapObject map = FileManager.ReadJsonFile(name, dir);

            Assert.Equal("map", name);
            Assert.Equal("2020-01-01", map.FromDate);
            Assert.Equal("Beijing", map.Location);
            // ToDate is absent from the JSON, so it reads back as null.
            Assert.Null(map.ToDate);
        }

        [Fact]
        public void ExistingNameIsReportedAndTheFileLeftAlone()
        {
            string dir = TestPaths.NewTempDir();
            File.WriteAllText(Path.Combine(dir, "map.json"), "{}");

            string result = FileManager.CreateJsonFile("{\"ViewBy\":\"day\"}", "map", dir);

            Assert.Equal("File with this name already exists.", result);
            // The existing file keeps its "{}" content, so a taken name is never overwritten.
            Assert.Equal("{}", File.ReadAllText(Path.Combine(dir, "map.json")));
        }

        [Fact]
        public void NameLeavingTheFolderIsRefused()
        {
            string dir = TestPaths.NewTempDir();

            Assert.Throws<UnauthorizedAccessException>(() => FileManager.CreateJsonFile("{}", "../escape", dir));
            Assert.Throws<UnauthorizedAccessException>(() => FileManager.ReadJsonFile("../escape", dir));
        }
    }
}
