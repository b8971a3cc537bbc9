/*
 * Observable list of PrintProject rows built from the stored print project list. Rows are found by
 * a linear scan on PrintProjectId and edited in place, so views see changes through each row's
 * PropertyChanged rather than through collection events. A guid with no matching row makes the
 * delete and update calls do nothing.
 */
using System.Collections.ObjectModel;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 打印工程列表的数据源（由显示它的窗口创建并交给PrintProjectOperationManager）
    /// </summary>
    public class PrintProjectDataSource : ObservableCollection<PrintProject>
    {
        public void InitPrintProjectDataSource(PrintProjectList projectList)
        {
            // Clearing first means a second initialization replaces the rows instead of appending
            // duplicates.
            Clear();
            // One row per stored project, in stored order.
            foreach (PrintProjectXML xml in projectList.m_PrintProjectlist)
            {
                PrintProject project = new PrintProject();
                project.CopyDataInfofromXML(xml);
                Add(project);
            }
        }

        public void AddPrintProjectDataSource(PrintProject project)
        {
            Add(project);
        }

        public void DeletePrintProjectDataSource(string projectId)
        {
            // If several rows share this ID, only the first one is removed.
            PrintProject project = Find(projectId);
            if (project != null)
            {
                Remove(project);
            }
        }

        public void UpdatePrintProjectDataSource(string projectGuid, PrintProjectXML xml, UpdatePrintProjectDataSourceType type)
        {
            PrintProject project = Find(projectGuid);
            // This overload acts only for AllExceptId; it then copies every displayed field,
            // including guid into PrintProjectId.
            if (project != null && type == UpdatePrintProjectDataSourceType.AllExceptId)
            {
                project.CopyDataInfofromXML(xml);
            }
        }

        public void UpdatePrintProjectDataSource(string projectGuid, string value, UpdatePrintProjectDataSourceType type)
        {
            PrintProject project = Find(projectGuid);
            if (project == null)
            {
                return;
            }
            // The string is stored as given; an enum value with no case here changes nothing.
            switch (type)
            {
                case UpdatePrintProjectDataSourceType.Name:
                    project.Name = value;
                    break;
                case UpdatePrintProjectDataSourceType.OrderName:
                    project.OrderName = value;
                    break;
                case UpdatePrintProjectDataSourceType.TotalPrintCount:
                    project.TotalPrintCount = value;
                    break;
                case UpdatePrintProjectDataSourceType.TotalProductCount:
                    project.TotalProductCount = value;
                    break;
                case UpdatePrintProjectDataSourceType.ExecuteState:
                    project.ExecuteState = value;
                    break;
                case UpdatePrintProjectDataSourceType.TotalCost:
                    project.TotalCost = value;
                    break;
            }
        }

        /// <summary>
        /// Returns the first match, or null when there is none; a null ID matches a row whose ID is
        /// also null.
        /// </summary>
        private PrintProject Find(string projectId)
        {
            foreach (PrintProject project in this)
            {
                if (project.PrintProjectId == projectId)
                {
                    return project;
                }
            }
            return null;
        }
    }
}
