/*
 * Runs the library end to end from the console for one picture path. With exactly one argument it
 * creates a WPF Application and gives the print-project manager singleton a new data source. It
 * then queues the whole sequence in the Startup handler, so the sequence runs on the application's
 * dispatcher thread once Run starts. The sequence sets up the chosen-album data, creates an album,
 * adds the picture, shows the album and saves its XML. It then initializes print projects, saves a
 * new project, adds the picture at SixInch, prints each result and shuts down.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Com.Zenvalor.Phoebe.FManager;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManagerExample
{
    /// <summary>
    /// The shortest caller of the library: a WPF Application (so Application.Current.Dispatcher
    /// exists) that hands the print-project list its data source and, at startup, makes a chosen
    /// album with the picture given on the command line and prints it.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// A WPF Application must be created on a single-threaded apartment thread; without this
        /// attribute the Application constructor throws.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Zero or several arguments print the usage line and return before any Application
            // exists.
            if (args.Length != 1)
            {
                Console.WriteLine("usage: FManagerExample <picture>");
                return;
            }
            string picture = args[0];
            Application app = new Application();
            PrintProjectOperationManager printManager = PrintProjectOperationManager.UniqueInstance;
            // This is assigned before Run, so the data source is in place when the Startup handler
            // calls the manager.
            printManager.printprojectDS = new PrintProjectDataSource();
            app.Startup += delegate
            {
                ChoseAlbumDataOperations.InitChoseAlbumDataSource();
                Console.WriteLine("InitChoseAlbumDataSource: " + FManagerDatas.s_ChoseAlbumDataSource.Count + " albums");
                string guid = ChoseAlbumDataOperations.NewChoseAlbum("新建精选集");
                Console.WriteLine("NewChoseAlbum: " + guid);
                Console.WriteLine("AddChoseFileNode: " + ChoseAlbumDataOperations.AddChoseFileNode(guid, picture, false));
                ChoseAlbumDataOperations.ShowChoseAlbum(guid);
                Console.WriteLine("ShowChoseAlbum: " + FManagerDatas.s_lstPhotosShow.DataSource.Count + " photos");
                ChoseAlbumDataOperations.ChoseAlbumXMLSave();
                Console.WriteLine("ChoseAlbumXMLSave: " + XmlFilePathes.s_ChoseAlbumXmlPath);
                Console.WriteLine("InitDisplayPrintProject: " + printManager.InitDisplayPrintProject());
                // A fresh GUID string identifies the project; the same guid is passed again when
                // the picture is added, so both calls act on this one project.
                PrintProjectXML project = new PrintProjectXML { guid = Guid.NewGuid().ToString(), Name = "Prints" };
                Console.WriteLine("SavePrintProject: " + printManager.SavePrintProject(project));
                List<RightShowPhoto> photos = new List<RightShowPhoto> { new RightShowPhoto(picture, 0, AlbumType.Local) };
                Console.WriteLine("AddPhotototPhotoProject: " + printManager.AddPhotototPhotoProject(project.guid, photos, PhotoSize.SixInch, ""));
                // Shutdown makes app.Run return. No window is ever opened, so without this call
                // Run would keep the message loop alive and Main would never end.
                app.Shutdown();
            };
            app.Run();
        }
    }
}
