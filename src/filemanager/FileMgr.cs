/*
 * Writes a JSON string to a new UTF-8 file named with a ".json" suffix inside a given folder, and
 * reads such a file back into a MapObject of string settings. Both paths build the file path
 * through CombineInFolder, which resolves the full path and refuses names that lead outside the
 * folder.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Com.Zenvalor.Phoebe.FManager
{
    public class FileManager
    {
        /// <summary>
        /// The pixel height a thumbnail is decoded to.
        /// </summary>
        public static int s_DecoderHeight = 160;

        /// <summary>
        /// Returns a random name from GetRandomFileName; no file is created.
        /// </summary>
        public  static string GetFileName()
        {
            return System.IO.Path.GetRandomFileName();
        }

        /// <summary>
        /// A null or empty folder means the current directory. GetFullPath resolves ".." before the
        /// prefix check, and the added trailing separator stops a sibling such as "data2" from
        /// matching "data". Example: folder "C:\data" with name "..\x.json" resolves to
        /// "C:\x.json", which lacks the "C:\data\" prefix, so it throws.
        /// </summary>
        private static string CombineInFolder(string folder, string name)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The file name must refer to a file inside the given folder.");
            }
            return fullPath;
        }

        public static string CreateJsonFile(string inputJson, string fileName,string FilePath)

        {
            try
            {
                //Create file path based on file area
                string fullPath = CombineInFolder(FilePath, fileName + @".json");

                //check if file exists
                if (!System.IO.File.Exists(fullPath))
                {
                    using (FileStream fs = File.Create(fullPath))
                    {
                        //Add some text to file
                        Byte[] title = new UTF8Encoding(true).GetBytes(inputJson);
                        fs.Write(title, 0, title.Length);
                    }

                }
                else
                {
                    // An existing file is left untouched, and callers can tell this outcome only
                    // by the returned string differing from the name.
                    fileName = "File with this name already exists.";
                }
                return fileName;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        public static MapObject ReadJsonFile(string inputJsonFileName,string filePath)

        {
            try
            {
                //Create file path based on file area
                var fileName = CombineInFolder(filePath, inputJsonFileName + ".json");
                // File.OpenText throws if the file does not exist.
                using (StreamReader r = File.OpenText(fileName))
                {
                    // Open the stream and read it back.
                    JsonSerializer ser = new JsonSerializer();
                    MapObject userMap = (MapObject)ser.Deserialize(r, typeof (MapObject));
                    return userMap;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

    }

   

    /// <summary>
    /// Every value, dates included, is kept as a string, so deserializing parses no dates.
    /// </summary>
    public class MapObject
    {
        public string FromDate { get; set;}
        public string ToDate { get; set; }
        public string QuickDate { get; set; }
        public string SelectedFactors { get; set; }
        public string ViewBy { get; set; }
        public string ShowMe { get; set; }
        public string Severity { get; set; }
        public string Location { get; set; }

    }

}
