/*
 * Wraps System.Xml calls for building, reading, changing, querying and saving XML documents
 * through static methods. Each method takes the node it works on as a parameter, and no state is
 * kept between calls. Lookups either use the XmlNode indexers for direct children and attributes,
 * or build XPath strings that GetNode, GetNodeList and GetExcludeNodeList run; the AddNode,
 * DeleteNode and attribute-array methods are built on those lookups. Most failures come back as
 * false or null; XPath errors go to PhoebeGlobalTrace.WriteMsgLog, and SaveXmlDocument writes
 * through a temporary file and rethrows. The AddNode overloads report outcomes with the codes in
 * XmlOperationResults.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.XPath;

using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace   Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// Every member is static and the class has no fields, so an instance carries nothing to work
    /// with.
    /// </summary>
    public class XmlHelper
    {
        public XmlHelper()
        {

        }

        // 创建XmlDocument对象
        public static XmlDocument CreateXmlDocument()
        {
            // Builds a document whose only node is the XML declaration, with version 1.0, encoding
            // utf-8 and standalone yes.
            XmlDocument xDoc = new XmlDocument();

            XmlDeclaration xDeclaration = xDoc.CreateXmlDeclaration("1.0", "utf-8", "yes");
            // A new document has no DocumentElement, so the reference node is null and
            // InsertBefore adds the declaration as the last, and here the only, child.
            xDoc.InsertBefore(xDeclaration, xDoc.DocumentElement);

            return xDoc;
        } // end of CreateXmlDocument

        /// <summary>
        /// Builds on the parameterless overload, so the declaration comes first and an empty
        /// element named rootName follows it as the document root.
        /// </summary>
        public static XmlDocument CreateXmlDocument(string rootName)
        {
            XmlDocument xDoc = CreateXmlDocument();

            XmlNode root = xDoc.CreateElement(rootName);
            // Appending rather than inserting keeps the declaration ahead of the root element,
            // which XML requires.
            xDoc.AppendChild(root);

            return xDoc;
        } // end of CreateXmlDocument

        // 打开XML文件
        public static bool LoadXmlDocument(XmlDocument doc, string sXMLFile)
        {
            bool rvt = false;

            // Any exception from Load, such as a missing file or malformed XML, is turned into
            // false, so the caller learns nothing about why loading failed.
            try
            {
                doc.Load(sXMLFile);
                rvt = true;
            }
            catch (Exception) {
                rvt = false;
                return rvt;
            }

            return rvt;
        } // end of LoadXmlDocument

        // 读节点的值，注意如果有多个相同名称的节点，则读取顺序为xml文档中出现的第一个节点
        public static bool GetItemValue(XmlNode node, string itemName, ref string value)
        {
            bool rvt = false;

            if (node != null)
            {                
                // The string indexer returns the first direct child element with that name, so
                // grandchildren are never searched; InnerText then joins the text of all its
                // descendants. When nothing matches, the ref value keeps whatever the caller
                // passed in.
                if(node[itemName] != null)
                {
                    value = node[itemName].InnerText;
                    rvt = true;
                }
            }

            return rvt;
        } // end of GetItemValue

        // 写节点的值，注意如果有多个相同名称的节点，则修改顺序为xml文档中出现的第一个节点
        public static bool SetItemValue(XmlNode node, string itemName, string value)
        {
            bool rvt = false;

            if (node != null)
            {
                if(node[itemName] != null)
                {
                    // Setting InnerText replaces every child of the matched element with one text
                    // node, so any elements nested under it are removed.
                    node[itemName].InnerText = value;
                    rvt = true;
                }
            }

            return rvt;
        } // end of SetItemValue

        // 从节点中取指定的属性的值
        public static string GetAttributeValue(XmlNode node, string attributeName)
        {
            // A missing attribute and one that is present but empty both give an empty string
            // here; the bool overload below tells the two apart.
            string value = string.Empty;

            if (node != null)
            {
                XmlAttribute xAttribute = node.Attributes[attributeName];
                if (xAttribute != null)
                {
                    value = xAttribute.Value;
                }
            }

            return value;
        } // end of GetAttributeValue       

        // 从节点中取指定的属性的值
        public static bool GetAttributeValue(XmlNode node, string attributeName, ref string value)
        {
            bool rvt = false;

            if (node != null)
            {
                XmlAttribute xAttribute = node.Attributes[attributeName];
                if (xAttribute != null)
                {
                    // The value is only written on success, so when false is returned it still
                    // holds the caller's value.
                    value = xAttribute.Value;
                    rvt = true;
                }
            }

            return rvt;
        } // end of GetAttributeValue

        // 写节点中属性的值
        public static bool SetAttributeValue(XmlNode node, string attributeName, string value)
        {
            bool rvt = false;

            // The result is false only when node is null; otherwise the attribute is either
            // created through CreateAttribute or overwritten in place.
            if (node != null)
            {
                XmlAttribute xAttribute = node.Attributes[attributeName];
                if (xAttribute == null)   // 若要设置的属性不存在，则创建该属性，然后再设置
                {
                    CreateAttribute(node, attributeName, value);
                    rvt = true;
                }
                else
                {
                    xAttribute.Value = value;
                    rvt = true;
                }
            }

            return rvt;
        } // end of SetAttributeValue

        // 为节点创建属性
        public static XmlAttribute CreateAttribute(XmlNode node, string attributeName, string value)
        {
            // The attribute must be created by the document that owns node, or SetNamedItem would
            // reject it. SetNamedItem also replaces an attribute of the same name, so this works
            // as add-or-replace.
            XmlDocument doc = node.OwnerDocument;
            XmlAttribute xAttribute = doc.CreateAttribute(attributeName);
            xAttribute.Value = value;
            node.Attributes.SetNamedItem(xAttribute);

            return xAttribute;
        } // end of CreateAttribute

        // 批量创建属性，属性与对应的数值存放在NameValueCollection对象中
        public static bool CreateAttributes(XmlNode node, NameValueCollection xAttributeNameValueCollection)
        {
            bool rvt = false;

            if (node != null)
            {
                XmlDocument doc = node.OwnerDocument;
                // Entries are read by index in insertion order. A key added more than once yields
                // one attribute whose value is the comma-joined list from Get(i): adding a with 1
                // and then a with 2 gives the value 1,2.
                for (int i = 0; i < xAttributeNameValueCollection.Count; i++)
                {
                    XmlAttribute xAttribute = doc.CreateAttribute(xAttributeNameValueCollection.GetKey(i));
                    xAttribute.Value = xAttributeNameValueCollection.Get(i);
                    node.Attributes.SetNamedItem(xAttribute);
                }

                rvt = true;
            }
               
            return rvt;
        } // end of CreateAttributes

        // 批量创建属性，属性与对应的数值存放在数组对象中
        public static bool CreateAttributes(XmlNode node, string[] attributeNames, string[] attributeValues)
        {
            bool rvt = false;

            if (node != null)
            {
                XmlDocument doc = node.OwnerDocument;
                // Both arrays are indexed by the same i, so attributeValues must be at least as
                // long as attributeNames; extra values are ignored, and a later duplicate name
                // replaces the earlier attribute.
                for (int i = 0; i < attributeNames.Length; i++)
                {
                    XmlAttribute xAttribute = doc.CreateAttribute(attributeNames[i]);
                    xAttribute.Value = attributeValues[i];
                    node.Attributes.SetNamedItem(xAttribute);
                }

                rvt = true;
            }

            return rvt;
        } // end of CreateAttributes

        // 从父节点parentNode中取指定节点名称且具有指定属性值的节点
        public static XmlNode GetNode(XmlNode parentNode, string xNodeName, string xQueryAttributeName, string xQueryAttributeValue)
        {
            // Returns the first match in document order, or null when nothing matches, the parent
            // has no children, or the query fails to compile. For photo, name and a, the query is
            // //photo[@name=L], where L is what ToXPathLiteral makes of a.
            if (parentNode != null && parentNode.HasChildNodes)
            {
                // The leading "//" searches the whole owning document, not just the descendants of
                // parentNode. parentNode only has to be non-null and have children for the search
                // to run. The value is written as an XPath literal, so it may hold either quote.
                string xpath = @"//" + xNodeName + @"[@" + xQueryAttributeName + @"=" + ChoseAlbumXMLManage.ToXPathLiteral(xQueryAttributeValue) + @"]";
                try
                {
                    XmlNode node = parentNode.SelectSingleNode(xpath);
                    if (node != null)
                    {
                        return node;
                    }
                }
                catch(XPathException e)
                {
                    // A malformed node or attribute name makes SelectSingleNode throw
                    // XPathException; it is logged together with the query, and the method falls
                    // through to return null.
                    PhoebeGlobalTrace.WriteMsgLog("[XmlHelper.GetNode]: " + e.Message + "\r\nXpath: " + xpath, true);
                }
            }

            return null;
        } // end of GetNode

        // 从父节点parentNode中取指定节点名称且具有指定属性值的节点
        public static XmlNode GetNode(XmlNode parentNode, string parentAttriName, string xNodeName, string xQueryAttributeName, string xQueryAttributeValue)
        {
            // The parent's own attribute value becomes part of the query, so a parentNode without
            // parentAttriName returns null before any search.
            XmlAttribute attri = parentNode != null ? parentNode.Attributes[parentAttriName] : null;
            if (attri == null)
            {
                return null;
            }
            if (parentNode != null && parentNode.HasChildNodes)
            {
                // Matches xNodeName elements anywhere in the document whose attribute equals the
                // value and whose own parent has parentNode's value for parentAttriName. For
                // parent id 7, photo, name and a, this gives //photo[@name="a" and ../@id="7"],
                // which also matches a photo under any other element with id 7. Both values are
                // placed between double quotes.
                string xpath = @"//" + xNodeName + @"[@" + xQueryAttributeName + @"=""" + xQueryAttributeValue + @""" and ../@" + parentAttriName + @"=""" + attri.Value + @"""]";
                try
                {
                    XmlNode node = parentNode.SelectSingleNode(xpath);
                    if (node != null)
                    {
                        return node;
                    }
                }
                catch (XPathException e)
                {
                    PhoebeGlobalTrace.WriteMsgLog("[XmlHelper.GetNode]: " + e.Message + "\r\nXpath: " + xpath, true);
                }
            }

            return null;
        }

        public static XmlNode GetNode(XmlNode rootNode, string xQueryPath)
        {
            // xQueryPath is evaluated with rootNode as the context, so a relative path searches
            // below it and a path starting with a slash searches the whole document. Only the
            // first match in document order is returned.
            if (rootNode != null && rootNode.HasChildNodes)
            {
                try
                {
                    XmlNode node = rootNode.SelectSingleNode(xQueryPath);
                    if (node != null)
                    {
                        return node;
                    }
                }
                catch (XPathException e)
                {
                    PhoebeGlobalTrace.WriteMsgLog("[XmlHelper.GetNode]: " + e.Message + "\r\nXQueryPath: " + xQueryPath, true);
                }
            }

            return null;
        }

        public static XmlNodeList GetExcludeNodeList(XmlNode parentNode, string xNodeName, string xQueryAttributeName, string xQueryAttributeValue)
        {
            if (parentNode != null && parentNode.HasChildNodes)
            {
                // not(...) is also true for elements that lack the attribute. For three item
                // elements with x equal to 1, x equal to 2 and no x, excluding 1 returns the
                // second and third. The leading // covers the whole document, as in GetNode.
                string xpath = @"//" + xNodeName + @"[not(@" + xQueryAttributeName + @"=""" + xQueryAttributeValue + @""")]";
                try
                {
                    XmlNodeList nodelist = parentNode.SelectNodes(xpath);
                    if (nodelist != null)
                    {
                        return nodelist;
                    }
                }
                catch (XPathException e)
                {
                    PhoebeGlobalTrace.WriteMsgLog("[XmlHelper.GetNode]: " + e.Message + "\r\nXQueryPath: " + xpath, true);
                }
            }

            return null;
        }

        // 从父节点parentNode中取指定节名称的节点
        public static XmlNodeList GetNodeList(XmlNode parentNode, string xNodeName)
        {
            if (parentNode != null && parentNode.HasChildNodes)
            {
                // The name is used as a relative XPath, so a plain name selects only direct
                // children of parentNode; a longer path also works. A parent with no children
                // gives null rather than an empty list.
                string xpath = xNodeName;
                try
                {
                    XmlNodeList nodelist = parentNode.SelectNodes(xpath);
                    if (nodelist != null)
                    {
                        return nodelist;
                    }
                }
                catch (XPathException e)
                {
                    PhoebeGlobalTrace.WriteMsgLog("[XmlHelper.GetNode]: " + e.Message + "\r\nXQueryPath: " + xpath, true);
                }
            }

            return null;
        }

        // 把节点列表转换为字符串列表
        public static string[] GetArray(XmlNodeList nodeList)
        {
            string[] strArray = null;

            // An empty list gives null rather than an empty array, so callers have to test for
            // null. Each entry is the node's InnerText, in list order.
            if (nodeList.Count > 0)
            {
                strArray = new string[nodeList.Count];
                int i = 0;
                foreach (XmlNode xNode in nodeList)
                {
                    strArray[i] = xNode.InnerText;
                    i++;
                }
            }

            return strArray;
        } // end of GetArray

        // 把节点列表中每一个节点的属性值取出来放到一个字符串列表(数组)中
        public static string[] GetAttributeArray(XmlNodeList nodeList, string attributeName)
        {
            string[] strArray = null;

            if (nodeList.Count > 0)
            {
                strArray = new string[nodeList.Count];
                int i = 0;
                foreach (XmlNode xNode in nodeList)
                {
                    // A node that lacks the attribute adds an empty string, so the array always
                    // has one slot per node in the list.
                    strArray[i] = XmlHelper.GetAttributeValue(xNode, attributeName);
                    i++;
                }
            }

            return strArray;
        } // end of GetAttributeArray

        // 把节点列表中每一个节点的特定属性值取出来放到一个字符串列表(数组)中
        public static string[] GetAttributeArray(XmlNode parentnode, string xNodeName, string attributeName)
        {
            string[] strArray = null;

            if(parentnode != null)
            {
                XmlNodeList nodelist = XmlHelper.GetNodeList(parentnode, xNodeName);

                // Null comes back both for a null parent and when no child matches, so this
                // overload never returns an empty array.
                if (nodelist != null && nodelist.Count > 0)
                {
                    strArray = new string[nodelist.Count];
                    int i = 0;
                    foreach (XmlNode xNode in nodelist)
                    {
                        strArray[i] = XmlHelper.GetAttributeValue(xNode, attributeName);
                        i++;
                    }
                }
                else
                {
                    return null;
                }
            }    

            return strArray;
        } // end of GetAttributeArray

        // 把节点列表中每一个节点的属性值存到一个可变字符串类型的列表
        public static ArrayList GetAttributeArrayList(XmlNodeList nodeList, string attributeName)
        {
            ArrayList strList = null;

            // Works like GetAttributeArray but fills an ArrayList of strings; an empty node list
            // gives null, not an empty list.
            if (nodeList.Count > 0)
            {
                strList = new ArrayList();
                foreach (XmlNode xNode in nodeList)
                {
                    strList.Add(XmlHelper.GetAttributeValue(xNode, attributeName));
                }
            }

            return strList;
        } // end of GetAttributeArrayList

        // 把节点列表中每一个节点的属性值存到一个可变字符串类型的列表
        public static ArrayList GetAttributeArrayList(XmlNode parentnode, string xNodeName, string attributeName)
        {
            ArrayList strList = null;

            if (parentnode != null)
            {
                // The lookup goes through GetNodeList, so a plain name reads only direct children
                // of parentnode.
                XmlNodeList nodelist = XmlHelper.GetNodeList(parentnode, xNodeName);
                if (nodelist != null && nodelist.Count > 0)
                {
                    strList = new ArrayList();
                    foreach (XmlNode xNode in nodelist)
                    {
                        strList.Add(XmlHelper.GetAttributeValue(xNode, attributeName));
                    }
                }
            }

            return strList;
        } // end of GetAttributeArrayList

        // 获取节点的所有属性存放到NameValueCollection结构中
        public static NameValueCollection GetAttributeNameValuePair(XmlNode node)
        {
            NameValueCollection Properties = null;
            if (node != null)
            {
                XmlAttributeCollection xAttributeCollection = node.Attributes;
                // Attributes is null for nodes that are not elements, such as text nodes, and null
                // is returned then; an element with no attributes gives an empty collection.
                // Attribute names are unique within one element, so Add never merges values here.
                if (xAttributeCollection != null)
                {
                    Properties = new NameValueCollection();
                    string attributeName = null;
                    string attributeValue = null;
                    foreach (XmlAttribute xAttribute in xAttributeCollection)
                    {
                        attributeName = xAttribute.Name;
                        attributeValue = xAttribute.Value;
                        Properties.Add(attributeName, attributeValue);
                    }
                }
            }            

            return Properties;
        } // end of GetAttributeNameValuePair

        // 拷贝fromNode节点属性值到toNode节点中
        public static bool CopyAttribute(XmlNode fromNode, XmlNode toNode, string attributeName)
        {
            bool rvt = false;

            string value = "";

            // toNode is changed only when fromNode has the attribute, and SetAttributeValue
            // creates it on toNode if it is missing. False therefore means the source lacks the
            // attribute or a node is null.
            if (XmlHelper.GetAttributeValue(fromNode, attributeName, ref value))
            {
                rvt = XmlHelper.SetAttributeValue(toNode, attributeName, value);
            }

            return rvt;
        } // end of CopyAttribute

        // 在XML、节点下创建节点
        public static XmlNode AddNode(XmlNode parentNode, string xNodename)
        {
            if (parentNode != null)
            {
                XmlDocument doc = parentNode.OwnerDocument;
                // The element is created by the parent's document and appended as its last child,
                // with no attributes.
                XmlNode newNode = doc.CreateElement(xNodename);
                parentNode.AppendChild(newNode);

                return newNode;
            }

            return null;
        } // end of AddNode      

        // 在XML、节点下创建节点
        public static int AddNode(XmlNode parentNode, string xNodeName, string xQueryAttributeName, string xQueryAttributeValue, out XmlNode newNode)
        {
            newNode = null;

            if (parentNode != null)
            {
                // This GetNode overload searches the whole document, so a matching xNodeName
                // element anywhere, even outside parentNode, gives s_Repeat and is handed back
                // through newNode.
                newNode = XmlHelper.GetNode(parentNode, xNodeName, xQueryAttributeName, xQueryAttributeValue);
                if (newNode == null)
                {
                    XmlDocument doc = parentNode.OwnerDocument;
                    // The new element is created without the query attribute, appended as the last
                    // child and returned through newNode with s_Success.
                    newNode = doc.CreateElement(xNodeName);
                    parentNode.AppendChild(newNode);
                    return XmlOperationResults.s_Success;
                }
                else
                {
                    return XmlOperationResults.s_Repeat;
                }
            }

            // Only a null parentNode reaches s_Error, and newNode stays null in that case.
            return XmlOperationResults.s_Error;
        } // end of AddNode

        // 在XML、节点下创建节点
        public static int AddNode(XmlNode parentNode, string parentArrtiName, string xNodeName, string xQueryAttributeName, string xQueryAttributeValue, out XmlNode newNode)
        {
            newNode = null;

            if (parentNode != null)
            {
                // The duplicate test also requires the match's parent to share parentNode's value
                // for parentArrtiName. If parentNode lacks that attribute, GetNode returns null,
                // so a new element is always added then.
                newNode = XmlHelper.GetNode(parentNode, parentArrtiName, xNodeName, xQueryAttributeName, xQueryAttributeValue);
                if (newNode == null)
                {
                    XmlDocument doc = parentNode.OwnerDocument;
                    newNode = doc.CreateElement(xNodeName);
                    parentNode.AppendChild(newNode);
                    return XmlOperationResults.s_Success;
                }
                else
                {
                    return XmlOperationResults.s_Repeat;
                }
            }

            return XmlOperationResults.s_Error;
        } // end of AddNode

        // 删除符合条件的节点列表
        public static bool DeleteNodes(XmlNode parentNode, string xNodeName)
        {
            bool rvt = false;

            if (parentNode != null)
            {
                XmlNodeList nodelist = XmlHelper.GetNodeList(parentNode, xNodeName);
                if (nodelist != null)
                {
                    // Count reads the whole selection first, so removing a node does not cut the
                    // lazily read list short.
                    for (int i = nodelist.Count - 1; i >= 0; i--)
                    {
                        // RemoveChild accepts only direct children of parentNode, which is what a
                        // plain relative name passed to GetNodeList selects.
                        parentNode.RemoveChild(nodelist[i]);
                    }
                    // True is returned even when no node matched, as long as parentNode has
                    // children.
                    rvt = true;
                }
            }

            return rvt;
        } // end of DeleteNodes

        // 删除符合条件的单个节点
        public static bool DeleteNode(XmlNode parentNode, string xNodeName, string xQueryAttributeName, string xQueryAttributeValue)
        {
            bool rvt = false;

            if (parentNode != null)
            {
                // The path is relative to parentNode, so only its direct children are matched.
                XmlNode node = XmlHelper.GetNode(parentNode, xNodeName + @"[@" + xQueryAttributeName + @"=" + ChoseAlbumXMLManage.ToXPathLiteral(xQueryAttributeValue) + @"]");
                if (node != null)
                {
                    // Only the first matching child is removed; any further matches stay in place.
                    parentNode.RemoveChild(node);
                    rvt = true;
                }
            }

            return rvt;
        } // end of DeleteNode

        // 删除符合条件的单个节点
        public static bool DeleteNode(XmlNode parentNode, string parentAttriName, string xNodeName, string xQueryAttributeName, string xQueryAttributeValue)
        {
            bool rvt = false;

            if (parentNode != null)
            {
                // The match can be anywhere in the document, but RemoveChild throws
                // ArgumentException unless it is a direct child of parentNode, and this method
                // does not catch that.
                XmlNode node = XmlHelper.GetNode(parentNode, parentAttriName, xNodeName, xQueryAttributeName, xQueryAttributeValue);
                if (node != null)
                {
                    parentNode.RemoveChild(node);
                    rvt = true;
                }
            }

            return rvt;
        } // end of DeleteNode

        // 删除符合条件的单个节点
        public static bool DeleteNode(XmlNode parentNode, XmlNode delNode)
        {
            bool rvt = false;

            if (parentNode != null && delNode != null)
            {
                try
                {
                    // The catch turns a failed removal, such as delNode not being a child of
                    // parentNode, into false.
                    parentNode.RemoveChild(delNode);
                    rvt = true;
                }
                catch (Exception)
                {
                    return rvt;
                }
            }

            return rvt;
        } // end of DeleteNode

        // 删除单个属性
        public static bool DeleteAttribute(XmlNode node, string attributeName)
        {
            bool rvt = false;

            if (node != null)
            {
                XmlAttribute xAttribute = node.Attributes[attributeName];
                if (xAttribute != null)
                {
                    // False means node is null or has no attribute with that name.
                    node.Attributes.Remove(xAttribute);
                    rvt = true;
                }
            }

            return rvt;
        } // end of DeleteAttribute

        // 删除多个属性
        public static bool DeleteAttributes(XmlNode node, string[] attributeNames)
        {
            bool rvt = false;

            if (node != null)
            {
                XmlAttribute xAttribute;

                foreach (string name in attributeNames)
                {
                    xAttribute = node.Attributes[name];
                    if (xAttribute != null)
                    {
                        node.Attributes.Remove(xAttribute);
                    }
                }
                // Names that are not present are skipped, so true only reports that node was
                // non-null, not that anything was removed.
                rvt = true;
            }

            return rvt;
        } // end of DeleteAttributes

        // 重置单个属性的值
        public static bool ModifyAttribute(XmlNode node, string attributeName, string value)
        {
            bool rvt = false;

            if (node != null)
            {
                // Unlike SetAttributeValue, a missing attribute is not created; false is returned
                // instead.
                XmlAttribute xAttribute = node.Attributes[attributeName];
                if (xAttribute != null)
                {
                    xAttribute.Value = value;
                    rvt = true;
                }
            }

            return rvt;
        } // end of ModifyAttribute

        // 批量重置单个属性的值
        public static bool ModifyAttributes(XmlNode node, NameValueCollection xAttributeNameValueCollection)
        {
            bool rvt = false;

            if (node != null)
            {
                // Only attributes already on the node are changed; keys with no matching attribute
                // are skipped, and true is still returned.
                for (int i = 0; i < xAttributeNameValueCollection.Count; i++)
                {
                    XmlAttribute xAttribute = node.Attributes[xAttributeNameValueCollection.GetKey(i)];
                    if (xAttribute != null)
                    {
                        xAttribute.Value = xAttributeNameValueCollection.Get(i);
                    }
                }
                rvt = true;
            }

            return rvt;
        } // end of ModifyAttributes

        // 批量重置单个属性的值
        public static bool ModifyAttributes(XmlNode node, string[] attributeNames, string[] attributeValues)
        {
            bool rvt = false;

            if (node != null)
            {
                // Both arrays use the same i, so attributeValues must be at least as long as
                // attributeNames; missing attributes are skipped, as in the overload above.
                for (int i = 0; i < attributeNames.Length; i++)
                {
                    XmlAttribute xAttribute = node.Attributes[attributeNames[i]];
                    if (xAttribute != null)
                    {
                        xAttribute.Value = attributeValues[i];
                    }
                }
                rvt = true;
            }

            return rvt;
        } // end of ModifyAttributes        

        // 保存xml文档
        public static void SaveXmlDocument(XmlDocument xmlDoc, string destPath)
        {
            // 用户本地PhoeBE路径
            String sAppDataPath        = PhoebeGlobalUtil.GetAppDataPath();
            // 临时文件目录
            String sTempPath           = sAppDataPath + "\\temp";
            // 临时文件路径
            String sTempFilePath       = sTempPath + "\\" + System.IO.Path.GetFileName(destPath) + ".tmp";

            // The document is saved to the temp folder under the application data path and then
            // copied over destPath. For a destPath ending in album.xml, the temporary file is
            // album.xml.tmp, so two targets with the same file name in different folders share one
            // temporary file.
            try
            {
                if (!System.IO.Directory.Exists(sTempPath))
                {
                    System.IO.Directory.CreateDirectory(sTempPath);
                }

                if (System.IO.File.Exists(sTempFilePath))
                {
                    System.IO.File.Delete(sTempFilePath);
                }
                // If Save throws here, destPath has not been touched yet.
                xmlDoc.Save(sTempFilePath);                

                // The copy overwrites the target, so the target is not deleted before a copy that
                // could fail. The temporary file stays in place after the copy. The next save of a
                // file with the same name deletes it.
                System.IO.File.Copy(sTempFilePath, destPath, true);
            }
            catch (Exception e)
            {
                // The failure is logged and passed on, so the caller does not take it for a save.
                PhoebeGlobalTrace.WriteMsgLog("[XmlHelper.SaveXmlDocument]: " + e.Message + "\r\nPath: " + destPath, true);
                throw;
            }
        } // end of SaveXmlDocument
    } // end of XmlHelper Class

    /// <summary>
    /// Outcome codes returned by the AddNode overloads: 1 for success and negative values
    /// otherwise, with s_Repeat meaning a matching node already existed.
    /// </summary>
    public static class XmlOperationResults
    {
        public static readonly int s_Success = 1;
        public static readonly int s_Error = -1;
        public static readonly int s_Repeat = -2;
        public static readonly int s_NotExist = -3;
    }
    
} // end of Namespace
