/*
 * Keeps the print project list in memory and rewrites the whole file after each change, so the
 * file matches memory once a call returns. InitPrintProjectXML should run before any change. Until
 * then the list is the empty one created with the manager, and the first save overwrites the file
 * with it. Projects are found by guid: a missing guid makes both updates return without saving,
 * while delete still saves.
 */
using System.IO;
using System.Xml.Serialization;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 打印工程XML（PrintPhoto.xml）：每次修改后保存文件
    /// </summary>
    public class PrintProjectXMLManager
    {
        /// <summary>
        /// Built once and shared, since constructing an XmlSerializer generates serialization code
        /// for the type.
        /// </summary>
        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(PrintProjectList));

        /// <summary>
        /// 打印工程列表
        /// </summary>
        public PrintProjectList printPhotoProjectlist = new PrintProjectList();

        /// <summary>
        /// 读取文件，没有文件时为空列表
        /// </summary>
        public void InitPrintProjectXML()
        {
            if (File.Exists(XmlFilePathes.s_PrintPhotoXmlPath))
            {
                using (FileStream stream = File.OpenRead(XmlFilePathes.s_PrintPhotoXmlPath))
                {
                    // A malformed file makes Deserialize throw before the assignment, so the
                    // previous list stays.
                    printPhotoProjectlist = (PrintProjectList)s_Serializer.Deserialize(stream);
                }
            }
            else
            {
                // When there is no file, a fresh empty list replaces anything already in memory.
                printPhotoProjectlist = new PrintProjectList();
            }
        }

        public void AddPrintProject(PrintProjectXML project)
        {
            printPhotoProjectlist.m_PrintProjectlist.Add(project);
            Save();
        }

        public void DeletePrintProject(string projectId)
        {
            // RemoveAll drops every project with this guid, and the save runs even if none
            // matched.
            printPhotoProjectlist.m_PrintProjectlist.RemoveAll(project => project.guid == projectId);
            Save();
        }

        /// <summary>
        /// AllExceptId：复制除ID外的所有内容
        /// </summary>
        public void UpdatePrintProject(string projectGuid, PrintProjectXML project, UpdatePrintProjectXMLType type)
        {
            PrintProjectXML stored = Find(projectGuid);
            // This overload acts only for AllExceptId; guid is the one field not copied.
            if (stored != null && type == UpdatePrintProjectXMLType.AllExceptId)
            {
                stored.Name = project.Name;
                stored.OrderName = project.OrderName;
                stored.TotalProductCount = project.TotalProductCount;
                stored.TotalPrintCount = project.TotalPrintCount;
                stored.TotalPrice = project.TotalPrice;
                stored.ExcuteState = project.ExcuteState;
                stored.isAnonyCommuniwithYXP = project.isAnonyCommuniwithYXP;
                stored.Pphoto = project.Pphoto;
                stored.URL = project.URL;
                stored.YXPuserName = project.YXPuserName;
                stored.sContainNetPhoto = project.sContainNetPhoto;
                stored.NetUserName = project.NetUserName;
                // The Carts list is assigned, not copied, so later changes to project.Carts also
                // change the stored project.
                stored.Carts = project.Carts;
                Save();
            }
        }

        public void UpdatePrintProject(string projectGuid, string value, UpdatePrintProjectXMLType type)
        {
            PrintProjectXML stored = Find(projectGuid);
            if (stored == null)
            {
                return;
            }
            switch (type)
            {
                case UpdatePrintProjectXMLType.Name:
                    stored.Name = value;
                    break;
                case UpdatePrintProjectXMLType.OrderName:
                    stored.OrderName = value;
                    break;
                case UpdatePrintProjectXMLType.IsAnonywithYXP:
                    stored.isAnonyCommuniwithYXP = value;
                    break;
                case UpdatePrintProjectXMLType.ExecuteState:
                    stored.ExcuteState = value;
                    break;
                case UpdatePrintProjectXMLType.TotalPrintCount:
                    // uint.Parse throws on text such as "-1" or "abc", which leaves the field
                    // unchanged and skips the save.
                    stored.TotalPrintCount = uint.Parse(value);
                    break;
                case UpdatePrintProjectXMLType.TotalProductCount:
                    stored.TotalProductCount = uint.Parse(value);
                    break;
                case UpdatePrintProjectXMLType.TotalCost:
                    // double.Parse reads value in the current culture, so "12.5" and "12,5" parse
                    // differently depending on the culture.
                    stored.TotalPrice = double.Parse(value);
                    break;
                case UpdatePrintProjectXMLType.Pphoto:
                    stored.Pphoto = value;
                    break;
                case UpdatePrintProjectXMLType.YXPuserName:
                    stored.YXPuserName = value;
                    break;
                case UpdatePrintProjectXMLType.URL:
                    stored.URL = value;
                    break;
            }
            // Saves even when type matched no case.
            Save();
        }

        public void SetAnonyCookies(string cookies)
        {
            // Stored on the list root, so the cookie is written together with the projects.
            printPhotoProjectlist.Cookies = cookies;
            Save();
        }

        private PrintProjectXML Find(string projectGuid)
        {
            return printPhotoProjectlist.m_PrintProjectlist.Find(project => project.guid == projectGuid);
        }

        private void Save()
        {
            // File.Create truncates any existing file, so each save writes the complete list from
            // scratch.
            using (FileStream stream = File.Create(XmlFilePathes.s_PrintPhotoXmlPath))
            {
                s_Serializer.Serialize(stream, printPhotoProjectlist);
            }
        }
    }
}
