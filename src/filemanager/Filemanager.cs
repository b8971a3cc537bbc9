/*
 * Renders a web file manager for one folder tree below RootFolder, and also carries out the
 * upload, rename, delete and create requests that its own script sends back as form or
 * query-string values. Render first works out the current folder from the fdname value. It then
 * performs any requested action and only afterwards builds the listing, so the listing shows the
 * changes made by the same request. Getfdname and Getfilelist both append rows to the shared
 * temptext field, so folders are listed before files. The rename, delete and create paths are
 * mapped with Server.MapPath and checked by UnderRootFolder before the file system is touched. The
 * Dfile extension list filters the listing, uploads and new file names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace filemanager
{
	/// <summary>
	/// The whole UI, including its script, styles and upload form, is produced by this one control.
	/// All behaviour is set through the public properties below, normally as attributes on the tag
	/// that ToolboxData generates.
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:Filemanager runat=server></{0}:Filemanager>")]
	public class Filemanager : WebControl
	{
		/// <summary>
		/// Virtual path relative to the application. Every physical path is built by joining onto
		/// it and calling MapPath, and UnderRootFolder measures containment against it.
		/// </summary>
		private string mRootFolder="UserFolder"; 
		private bool mDeleteFile=true;
		private bool mReFile=true;
		/// <summary>
		/// Blocked extensions, lower case and without the dot, separated by pipes. The list must
		/// start and end with a pipe, because lookups search for "|ext|". A file with no extension
		/// yields "||", which the default list does not contain.
		/// </summary>
		private string mDfile="|asp|aspx|htw|ida|idq|cer|cdx|asa|htr|idc|shtm|shtml|stm|printer|" +
		"asax|ascx|ashx|asmx|axd|vsdisco|rem|soap|config|cs|csproj|vb|vbproj|webinfo|licx|resx|resources|"+
		"cgi|pr|com|bat|exe|"; 
		private bool mEnableUpfile =true;
		private bool mAutoReName=true;
		private bool mEnableReFolder=true;
		private bool mEnableDeleteFolder=true;
		private bool mEnableCerateFolder=true;
		/// <summary>
		/// Used as a plain prefix, as in ImageFolder+"txt.gif", so it needs a trailing slash.
		/// </summary>
		private string mImageFolder="images/"; 
		/// <summary>
		/// Raw attribute text pasted into the list table tag. The same applies to the next two
		/// fields, for the title row and the data rows.
		/// </summary>
		private string mTable_sty="border=0 width='100%'"; 
		
		private string mTitle_sty=" bgcolor=999999 align=center ";
		 private string mtr_sty="vlign='top'";
		/// <summary>
		/// Limit on the folder's total size, in kilobytes. Each file contributes Length/1024
		/// truncated, and 0 turns the limit off.
		/// </summary>
		private int mmaxsize=0;
		/// <summary>
		/// Limit on the number of files directly in the current folder. 0 turns the limit off.
		/// </summary>
		private int mmaxfile_count=0;
		
		
		/// <summary>
		/// Current folder as a slash-separated path relative to RootFolder, for example
		/// "/docs/img", or "" for the root. Render sets it before the list builders read it.
		/// </summary>
		private string strthefd="";
		/// <summary>
		/// Physical path of the folder being shown. Render sets it, and the list builders, folder
		/// delete and folder create all use it.
		/// </summary>
		private string nowdirectory=""; 
		
		/// <summary>
		/// Empty means no thumbnails are made for uploads.
		/// </summary>
		private string mMiniature_Fd=""; 
		/// <summary>
		/// Used only when this field and the height field are both above 0. Otherwise the thumbnail
		/// falls back to 100 by 66.
		/// </summary>
		private int mMiniature_width=100;
		 private int mMiniature_height=66;
		 

		/// <summary>
		/// Must name an existing folder. If it is set but missing, the upload request is ended with
		/// a message after the uploaded file has been saved.
		/// </summary>
		[Category("缩略图设定"),Description("存放缩略图的文件夹，请使用相对路径。如果不指定，将不生成缩略图")]
		public string Miniature_Fd
		{
			get 
			{
				return mMiniature_Fd;
			}

			set
			{
				mMiniature_Fd = value;
			}
		}

		/// <summary>
		/// A landscape image is scaled to the width limit. A square or portrait image is scaled to
		/// this height, with the other side kept in proportion.
		/// </summary>
		[Category("缩略图设定"),Description("生成缩略图的最大高度，同时必须指定最大宽度。")]
		public int Miniature_height
		{
			get 
			{
				return this.mMiniature_height;
			}

			set
			{
				mMiniature_height = value;
			}

		}

		[Category("缩略图设定"),Description("生成缩略图的最大宽度，同时必须指定最大高度。")]
		public int Miniature_width
		{
			get 
			{
				return this.mMiniature_width;
			}

			set
			{
				mMiniature_width = value;
			}
		}

		/// <summary>
		/// Compared against the folder size in kilobytes, both before and during uploads.
		/// </summary>
		[Category("全局设定"),Description("设置总计文件尺寸")]
		public int Maxsize
		{
			get
			{
				return this.mmaxsize;
			}
			set
			{
				mmaxsize=value;
			}
		}
		/// <summary>
		/// Counts only the files directly in the current folder; subfolders are not included.
		/// </summary>
		[Category("全局设定"),Description("设置总计文件数")]
		public int  Maxfile_count
		{
			get
			{
				return this.mmaxfile_count;
			}
			set
			{
				mmaxfile_count=value;
			}
		}
		[Category("全局设定"),Description("设置表格行样式")]
		public string tr_sty
		{
			get
			{
				return mtr_sty;
			}
			set
			{
				mtr_sty=value;
			}
		}
		[Category("全局设定"),Description("设置列表的标题行外观")]
		public string Title_sty
		{
			get
			{
				return mTitle_sty;
			}
			set
			{
				mTitle_sty=value;
			}
		}
		[Category("全局设定"),Description("设置列表的表格外观")]
		public string Table_sty
		{
			get
			{
				return mTable_sty;
			}
			set
			{
				mTable_sty=value;
			}
		}
		[Category("全局设定"),Description("设置图标文件夹")]
		public string ImageFolder
		{
			get
			{
				return mImageFolder;
			}
			set
			{
				mImageFolder=value;
			}
		}
		/// <summary>
		/// Setting a custom list requires the leading and trailing pipe. Without them the first and
		/// last extensions are never matched.
		/// </summary>
		[Category("全局设定"),Description("设置限制上传的文件扩展名")]
		public string Dfile
		{
			get
			{
				return mDfile;
			}
			set
			{
				mDfile=value;
			}
		}
		/// <summary>
		/// Also shown as text in the root breadcrumb link.
		/// </summary>
		[Category("全局设定"),Description("设置根文件夹")]
		public string RootFolder
		{
			get
			{
				return mRootFolder;
			}
			set
			{
				mRootFolder=value;
			}
		}

			/// <summary>
			/// Checked only on the server. The file context menu still offers deletion, but the
			/// request is ignored when this is false.
			/// </summary>
			[Category("FileSet"),Description("设置是否允许删除文件")]
		public bool DeleteFile
		{
			get
			{
				return mDeleteFile;
			}
			set
			{
				mDeleteFile=value;
			}
		}

			[Category("FileSet"),Description("设置是否允许文件更名")]
		public bool ReFile
		{
			get
			{
				return mReFile;
			}
			set
			{
				mReFile=value;
			}
		}

			[Category("FileSet"),Description("设置是否允许上传文件")]
		public bool EnableUpfile
		{
			get
			{
				return mEnableUpfile;
			}
			set
			{
				mEnableUpfile=value;
			}
		}

		/// <summary>
		/// When false, an upload with an existing name is saved to the same path as the existing
		/// file.
		/// </summary>
		[Category("FileSet"),Description("设置在文件上传时，同名文件是否自动重命名")]
		public bool AutoReName
		{
			get
			{
				return mAutoReName;
			}
			set
			{
				mAutoReName=value;
			}
		}
		[Category("FolderSet"),Description("设置是否允许文件夹更名")]
		public bool EnableReFolder
		{
			get
			{
				return mEnableReFolder;
			}
			set
			{
				mEnableReFolder=value;
			}
		}
		[Category("FolderSet"),Description("设置是否允许删除文件夹")]
		public bool	EnableDeleteFolder
		{
			get
			{
				return mEnableDeleteFolder;
			}
			set
			{
				mEnableDeleteFolder=value;
			}
		}
		[Category("FolderSet"),Description("设置是否允许创建文件夹")]
		public bool EnableCerateFolder
		{
			get
			{
				return mEnableCerateFolder;
			}
			set
			{
				mEnableCerateFolder=value;
			}
		}
		/// <summary>
		/// Row buffer shared by Getfdname and Getfilelist. It is only appended to, so the order of
		/// calls fixes the row order, and Render relies on the string returned by Getfilelist
		/// containing the folder rows as well.
		/// </summary>
		private string temptext="";
		/// <summary>
		/// Appends one table row for each file directly in the given folder whose extension is not
		/// in Dfile. Each row holds an icon, a link, the size, the type and the time of the last
		/// write. The result is the whole accumulated buffer.
		/// </summary>
		public String Getfilelist(String filelist)
		{
			DirectoryInfo folder=new DirectoryInfo(filelist);
			long fsize=0;
			string extension="";
			String thedelfilelink="";
			string fileexename="";
			foreach(FileInfo i in folder.GetFiles())
			{
				// Integer kilobytes: 1500 bytes shows as 1K and 500 bytes as 0K.
				fsize=i.Length/1024;
				// Lower case with every dot removed. A file named "Report.PDF" gives "pdf".
				extension=i.Extension.ToLower().Replace(".","");
				// Blocked files are hidden from the listing as well as from upload. With the
				// default Dfile, cases such as aspx, config or exe below are never reached.
				if(mDfile.IndexOf("|"+extension+"|")<0)
				{
					temptext=temptext+"<tr "+mtr_sty+"><td align=center>";

					switch(extension)
					{
						case "ini":
							temptext=temptext+"<img src="+ImageFolder+"txt.gif border=0>";
							break;
						case "txt":
							temptext=temptext+"<img src="+ImageFolder+"txt.gif border=0>";
							break;
						case "eml":
							temptext=temptext+"<img src="+ImageFolder+"eml.gif border=0>";
							break;
						case "wav":
						case "mp3":
							temptext=temptext+"<img src="+ImageFolder+"wav.gif border=0>";
							break;
						case "vb":
						case "cs":
						case "asax":
						case "aspx":
						case "webinfo":
						case "resx":
						case "config":
						case "vsdisco":
						case "csproj":
							temptext=temptext+"<img src="+ImageFolder+"aspx.gif border=0>";
							break;
						case "dll":
							temptext=temptext+"<img src="+ImageFolder+"dll.gif border=0>";
							break;
						case "asp":
							temptext=temptext+"<img src="+ImageFolder+"asp.gif border=0>";
							break;
						case "gif":
						case "jpg":
						case "png":
						case "ttf":
						case "tif":
						case "psd":
						case "ai":
						case "bmp":
						case "pic":
						case "cdx":
						case "wmf":
							temptext=temptext+"<img src="+ImageFolder+"pic.gif border=0>";
							break;
						case "doc":
						case "rtf":
							temptext=temptext+"<img src="+ImageFolder+"doc.gif border=0>";
							break;
						case "xls":
						case "cvs":
							temptext=temptext+"<img src="+ImageFolder+"xls.gif border=0>";
							break;				
						case "mdb":
							temptext=temptext+"<img src="+ImageFolder+"mdb.gif border=0>";
							break;	
						case "ppt":
						case "pps":
							temptext=temptext+"<img src="+ImageFolder+"ppt.gif border=0>";
							break;	
						case "avi":
							temptext=temptext+"<img src="+ImageFolder+"avi.gif border=0>";
							break;
						case "mpg":
							temptext=temptext+"<img src="+ImageFolder+"mpg.gif border=0>";
							break;	
						case "rm":
							temptext=temptext+"<img src="+ImageFolder+"mpg.gif border=0>";
							break;	
						case "htm":
						case "html":
						case "shtml":
							temptext=temptext+"<img src="+ImageFolder+"ie.gif border=0>";
							break;
						case "zip":
						case "rar":
							temptext=temptext+"<img src="+ImageFolder+"zip.gif border=0>";
							break;
						case "pdf":
							temptext=temptext+"<img src="+ImageFolder+"pdf.gif border=0>";
							break;
						case "exe":
						case "bat":
						case "com":
							temptext=temptext+"<img src="+ImageFolder+"exe.gif border=0>";
							break;
						default:
							temptext=temptext+"<img src="+ImageFolder+"other.gif border=0>";
							break;
					}

					// Path relative to RootFolder. With strthefd "" it is "/a.txt", and with
					// "/docs" it is "/docs/a.txt". Collapsing "//" covers a strthefd that ends in
					// a slash.
					fileexename=strthefd+"/"+i.Name;
					fileexename=fileexename.Replace("//","/");	
					// Virtual path used both as the open link and as the save-as source.
					thedelfilelink=this.RootFolder+fileexename;
					
					temptext=temptext+"</td><td>";
					// A right-click on the name calls makemenua with the relative path, the
					// current fdname, the bare name and the link. ScriptArg keeps quotes in file
					// names from ending those script strings early.
					temptext=temptext+"<a href='"+Page.Server.UrlEncode( thedelfilelink)+"' target=_blank onmouseup=\"makemenua('"+ScriptArg(fileexename)+"','"+ScriptArg(Page.Request.QueryString["fdname"])+"','"+ScriptArg(i.Name)+"','"+ScriptArg(thedelfilelink)+"')\">";

					temptext=temptext+i.Name; 
					
					temptext=temptext+"</a></td><td align=center>"+fsize+"K</td><td align=center>"+extension+"文件"+"<td align=center>"+i.LastWriteTime.ToString()+"</td></tr>";
				}
			}
			// Returns the whole buffer, including any folder rows that Getfdname appended earlier.
			return temptext;
		}



		/// <summary>
		/// Abort callback that GetThumbnailImage requires. Returning false lets thumbnail creation
		/// run to completion.
		/// </summary>
		public bool ThumbnailCallback()	
		{
			return false; 
		}

		//把值写成事件属性中脚本的字符串参数
		private string ScriptArg(string value)
		{
			// Escapes first for a script string literal and then for an HTML attribute. The
			// browser HTML-decodes the attribute before the script parser sees the string, so the
			// two steps must stay in this order.
			return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value));
		}

		/// <summary>
		/// True only for paths strictly inside the root folder. The root itself and any path that
		/// cannot be resolved give false.
		/// </summary>
		private bool UnderRootFolder(string fullpath)
		{
			try
			{
				// Normalised root with exactly one trailing separator, for example
				// "C:\site\UserFolder\". The separator stops a sibling such as "UserFolder2" from
				// passing the prefix test.
				string root=Path.GetFullPath(Page.Server.MapPath(mRootFolder)).TrimEnd('\\','/')+Path.DirectorySeparatorChar;
				// GetFullPath resolves "." and ".." segments, so "UserFolder\a\..\..\x" is
				// compared in its resolved form.
				string target=Path.GetFullPath(fullpath);
				// The Length test excludes the root itself. A target of "C:\site\UserFolder" is
				// one character shorter than the root string with its separator. The comparison
				// ignores case.
				return target.Length>root.Length && target.ToLower().StartsWith(root.ToLower());
			}
			catch(Exception)
			{
				// Invalid characters, MapPath failures and similar errors all count as being
				// outside the root.
				return false;
			}
		}
		/// <summary>
		/// Appends one row for each subfolder of fdpath to temptext, so it must run before
		/// Getfilelist. Render discards the return value and takes the combined buffer from
		/// Getfilelist instead.
		/// </summary>
		public String Getfdname(String fdpath,int tempnumber)
		{
			DirectoryInfo folder=new DirectoryInfo(fdpath);
		
			foreach(DirectoryInfo i in folder.GetDirectories("*"))
			{
      
				temptext=temptext+"<tr "+mtr_sty+"><td>";
	
				
				// Chooses the icon that shows whether the subfolder has subfolders of its own.
				if(i.GetDirectories().Length>0)
				{
					temptext=temptext+"<img src="+ImageFolder+"fd-.gif border=0 height=17>";

				}
				else
				{
					temptext=temptext+"<img src="+ImageFolder+"endfd.gif border=0 height=17>";
				}
				// A left click opens the subfolder by extending fdname. A right click calls
				// makemenu with the folder name and its path relative to the root. For example,
				// nowdirectory "C:\site\UserFolder\docs" and the child "...\docs\img" give "\img",
				// then "/img", and prefixing strthefd "/docs" gives "/docs/img". The final '1'
				// enables the delete entry.
				temptext=temptext+"</td><td><a href=?fdname="+Page.Server.UrlEncode(strthefd)+"/"+Page.Server.UrlEncode(i.Name)+" onMouseup=\"makemenu('"+ScriptArg(i.Name)+"','"+ScriptArg(Page.Server.UrlDecode(strthefd)+ i.FullName.Replace(nowdirectory,"").Replace("\\","/").Replace("//","/"))+ "','"+ ScriptArg(strthefd.Replace(nowdirectory,""))+"','','1');\">";
				
				temptext=temptext+i.Name;

				temptext=temptext+"</a></td><td>&nbsp;</td><td align=center>文件夹</td><td align=center>"+i.LastWriteTime.ToString()+"</td></tr>";
			
			}
			return temptext;
		}



		/// <summary>
		/// Drives the whole request. It writes the script and styles, resolves the current folder,
		/// runs any upload, rename, delete or create request in turn, then writes the listing and
		/// the upload form. All output goes through Page.Response.Write, and several error paths
		/// return early, which leaves out the listing.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			String thetext="";

			int slashindex;
			string parent_fd="";
			
			// Client script follows. It uses window.event, element filters and document.all style
			// access, as older Internet Explorer provides them.
			thetext=thetext+"<script><!--\n";

			thetext=thetext+"function MM_findObj(n, d) { var p,i,x; if(!d) d=document; if((p=n.indexOf(\"?\"))>0&&parent.frames.length) { d=parent.frames[n.substring(p+1)].document; n=n.substring(0,p);} if(!(x=d[n])&&d.all) x=d.all[n]; for (i=0;!x&&i<d.forms.length;i++) x=d.forms[i][n]; for(i=0;!x&&d.layers&&i<d.layers.length;i++) x=MM_findObj(n,d.layers[i].document); if(!x && d.getElementById) x=d.getElementById(n); return x;}\n";
			// Takes triples of name, frame and state; "show" and "hide" become visibility values.
			// It also closes the context menu after every call.
			thetext=thetext+"function MM_showHideLayers() { var i,p,v,obj,args=MM_showHideLayers.arguments; for (i=0; i<(args.length-2); i+=3) if ((obj=MM_findObj(args[i]))!=null) { v=args[i+2]; if (obj.style) { obj=obj.style; v=(v=='show')?'visible':(v=='hide')?'hidden':v; } obj.visibility=v; } hiddenthemenu(); } ";
					
			thetext=thetext+"function hiddenthemenu() { HideMenu(0); var obj = eval(JustMenuID); obj.style.visibility = \"hidden\"; } ";

			// Opens a tiny window on the file and runs the browser's SaveAs command there.
			thetext=thetext+"function saveas(strhref,strfilename) { fileobj=window.open(strhref,'','location=0,menubar=0,scrollbars=0,status=0,titlebar=0,toolbar=0,left=1,top=1,width=1,height=1'); fileobj.document.execCommand(\"SaveAs\",true,strfilename); fileobj.close(); } ";


			// colname records which columns are sorted ascending. maxcol is the highest column
			// index clicked so far, used to hide the arrow images of other columns.
			thetext=thetext+"var colname=new Array(20);var maxcol=0;";
			
			
			// Row hover highlight. It walks up from the event source to the TR and skips header
			// rows and rows with id ignore.
			thetext=thetext+"function JM_HLTr(hStyle){eSrcObject=event.srcElement;if (eSrcObject.tagName=='TABLE')return;while(eSrcObject.tagName!='TR'&&eSrcObject.onyes!='head')eSrcObject=eSrcObject.parentElement;if(eSrcObject.className!=hStyle&&eSrcObject.onyes!='head'&&eSrcObject.id!='ignore'&&eSrcObject.className!='listDataTable'&&eSrcObject.className!='listTableHead'&&eSrcObject.className!='listTableHead0'){eSrcObject.className=hStyle}if(eSrcObject.onyes=='head'&&eSrcObject.className!='listHeadClicked'&&eSrcObject.className!='listHeadClicked0'){eSrcObject.className='listTableHeadO';}}";
			
			thetext=thetext+"function JM_HLTrRestore(sStyle){if(event.fromElement.contains(event.toElement)||eSrcObject.contains(event.toElement)||eSrcObject.id=='ignore'||eSrcObject.className=='listDataTable')return;if (event.toElement!=eSrcObject){if(event.srcElement.onyes=='head'&&eSrcObject.className!='listHeadClicked'&&eSrcObject.className!='listHeadClicked0'){event.srcElement.className='listTableHead'}else if(eSrcObject.className!='listHeadClicked'&&eSrcObject.className!='listHeadClicked0'){eSrcObject.className=sStyle}}}";
		
			///以下是列序排列的功能
			thetext=thetext+"function JM_PowerList(colNum){headEventObject=event.srcElement;";
			// Column sort. It counts the rows whose id is not ignore and copies the HTML of the
			// clicked cell of each such row together with its index.
			thetext=thetext+"while(headEventObject.tagName!='TR'){headEventObject=headEventObject.parentElement}for(i=0;i<headEventObject.children.length;i++){if (headEventObject.children[i]!=event.srcElement){headEventObject.children[i].className='listTableHead'}}var tableRows=0;trObject=DataTable.children[0].children;for (i=0;i<trObject.length;i++){Object=DataTable.children[0].children[i];tableRows=(trObject[i].id=='ignore')?tableRows:tableRows+1;}var trinnerHTML=new Array(tableRows);var tdinnerHTML=new Array(tableRows);var tdNumber=new Array(tableRows);var i0=0;var i1=0;for (i=0;i<trObject.length;i++){if(trObject[i].id!='ignore'){trinnerHTML[i0]=trObject[i].innerHTML;tdinnerHTML[i0]=trObject[i].children[colNum].innerHTML;tdNumber[i0]=i;i0++;}}var tempimage;var tempi;";
			// Hides every arrow image up to maxcol, then shows d.gif or u.gif on the clicked
			// column, toggling the colname entry between set and null.
			thetext=thetext+"if (colNum>maxcol){\tmaxcol=colNum;}for (tempi=0;tempi<maxcol + 1 ;tempi++){tempimage=\"image_d\" + tempi + \".height=0;\";eval(tempimage);}if(colname[colNum]!=null){\ttempimage=\"image_d\" + colNum + \".height=12;image_d\" + colNum + \".src='"+ImageFolder+"d.gif';\";\tcolname[colNum]=null;}\telse\t{\t\tcolname[colNum]=colNum;";
			// Bubble-sorts the cell HTML as strings, so "10K" sorts before "9K". A second click,
			// seen through the listHeadClicked class, reverses the order. The table is rebuilt as
			// header row, sorted rows and the row at index tableRows+1, which is why the empty
			// trailing ignore row must stay.
			thetext=thetext+"tempimage=\"image_d\" + colNum + \".height=12;image_d\" + colNum + \".src='"+ImageFolder+"u.gif'\";}eval(tempimage);sourceHTML=clearStart.children[0].outerHTML;for (bi=0;bi<tableRows;bi++){for (i=0;i<tableRows;i++){if(tdinnerHTML[i]>tdinnerHTML[i+1]){t_s=tdNumber[i+1];t_b=tdNumber[i];tdNumber[i+1]=t_b;tdNumber[i]=t_s;temp_small=tdinnerHTML[i+1];temp_big=tdinnerHTML[i];tdinnerHTML[i+1]=temp_big;tdinnerHTML[i]=temp_small;}}}var showshow='';var numshow='';for (i=0;i<tableRows;i++){showshow=showshow+tdinnerHTML[i]+'';numshow=numshow+tdNumber[i]+'|';}sourceHTML_head=sourceHTML.split(\"<TBODY>\");numshow=numshow.split(\"|\");var trRebuildHTML='';if (event.srcElement.className=='listHeadClicked'){for(i=0;i<tableRows;i++){trRebuildHTML=trRebuildHTML+trObject[numshow[tableRows-1-i]].outerHTML;}event.srcElement.className='listHeadClicked0';}else{for (i=0;i<tableRows;i++){trRebuildHTML=trRebuildHTML+trObject[numshow[i]].outerHTML;}event.srcElement.className='listHeadClicked';}var DataRebuildTable='';DataRebuildTable=sourceHTML_head[0]+trObject[0].outerHTML+trRebuildHTML+trObject[tableRows+1].outerHTML+'</TABLE>';clearStart.innerHTML='';clearStart.innerHTML=DataRebuildTable;}";
// 以下是右键菜单程序
			thetext=thetext+"function MM_reloadPage(init) {   if (init==true) with (navigator) {if ((appName==\"Netscape\")&&(parseInt(appVersion)==4)) {    document.MM_pgW=innerWidth; document.MM_pgH=innerHeight; onresize=MM_reloadPage; }}  else if (innerWidth!=document.MM_pgW || innerHeight!=document.MM_pgH) location.reload();}MM_reloadPage(true);var IconList = new Array(); IconList[1] = new Image(); IconList[1].src = '"+ImageFolder+"num1.gif'; IconList[2] = new Image(); IconList[2].src = '"+ImageFolder+"num2.gif'; IconList[3] = new Image(); IconList[3].src = '"+ImageFolder+"num3.gif'; IconList[4] = new Image(); IconList[4].src = '"+ImageFolder+"num4.gif'; IconList[5] = new Image(); IconList[5].src = '"+ImageFolder+"num5.gif'; IconList[6] = new Image(); IconList[6].src = '"+ImageFolder+"deltxt.gif'; IconList[7] = new Image(); IconList[7].src ='"+ImageFolder+"delfd.gif'; IconList[8] = new Image(); IconList[8].src ='"+ImageFolder+"retxt.gif'; IconList[9] = new Image(); IconList[9].src ='"+ImageFolder+"num6.gif'; IconList[10] = new Image(); IconList[10].src = '"+ImageFolder+"upfile.gif'; var JustMenuID = \"\";var SubMenuList = new Array();var NowSubMenu = \"\"; var mouseCanSound = false; var menuSpeed = 50; var alphaStep = 30;";
			// MouseMenu inserts a hidden, fully transparent table at the end of the body and
			// records its id in JustMenuID, which the hide and show functions look up.
			thetext=thetext+"function MouseMenu(objName){ this.id = \"Menu_\"+objName; this.obj = objName; this.length = 0; this.addLink = addLink; this.addHR = addHR; JustMenuID = this.id; document.body.insertAdjacentHTML('beforeEnd','<table id=\"'+this.id+'\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"top: 0; left: 0; visibility: hidden; filter:Alpha(Opacity=0);\" class=\"menutable\" onmousedown=event.cancelBubble=true; onmouseup=event.cancelBubble=true></table>');}function SubMenu(objName,objID){ this.obj = objName; this.id = objID; this.addMenu = addMenu; this.addLink = addLink; this.addHR = addHR; this.length = 0;}function makeMenu(subID,oldID,word,icon,url,target,thetitle){ }";
			// Each link becomes a new row with hover and click handlers. Clicking a row clicks the
			// first anchor in its second cell.
			thetext=thetext+"function makeLink(subID,oldID,word,icon,url,target,thetitle,maxnum){ var thelink = ''; if(icon&&icon!=\"\") { icon = '<img border=\"0\" src=\"'+IconList[icon].src+'\">'; } else { icon = ''; } if(!thetitle||thetitle==\"\") { thetitle = ''; } if(url&&url!=\"\") { thelink += '<a href=\"'+url+'\" '; if(target&&target!=\"\") { thelink += ' '; thelink += 'target=\"'+target+'\" ' } thelink += '></a>'; } var Oobj = document.getElementById(oldID); Oobj.insertRow(); with(Oobj.rows(Oobj.rows.length-1)) { id = \"tr\"+subID; className = \"menutrout\"; title = thetitle; } eventObj = \"tr\"+subID; eval(eventObj+'.attachEvent(\"onmouseover\",LtrOver('+eventObj+'))'); eval(eventObj+'.attachEvent(\"onmouseout\",LtrOut('+eventObj+'))'); eval(eventObj+'.attachEvent(\"onclick\",MtrClick('+eventObj+'))'); var trObj = eval(eventObj); for(i=0;i<4;i++) { trObj.insertCell(); }";
			// The content lands in row maxnum at most. Entries from a later right-click therefore
			// replace those of an earlier one in rows 3 to 5, rather than being added after them.
			thetext=thetext+"var tempnum;tempnum=Oobj.rows.length-1;if(tempnum>maxnum){tempnum=maxnum;} with(Oobj.rows(tempnum)) { cells(0).className = \"menutd0\"; cells(0).innerHTML = icon; cells(1).innerHTML = thelink+'<nobr class=indentWord>'+word+'</nobr>'; cells(2).className = \"linktd1\"; cells(2).innerText = \" \"; cells(3).className = \"menutd2\"; cells(3).innerText = \" \"; } }function addMenu(word,icon,url,target,title){ var subID = this.id + \"_\" + this.length; var subObj = this.obj+\"[\"+this.length+\"]\"; var oldID = this.id; eval(subObj+\"= new SubMenu('\"+subObj+\"','\"+subID+\"')\"); ";
			thetext=thetext+"makeMenu(subID,oldID,word,icon,url,target,title); this.length++; } function addLink(word,icon,url,target,title,maxnum) { var subID = this.id + \"_\" + this.length; var oldID = this.id; makeLink(subID,oldID,word,icon,url,target,title,maxnum); this.length++; } function addHR() { var oldID = this.id; var Oobj = document.getElementById(oldID); Oobj.insertRow(); Oobj.rows(Oobj.rows.length-1).insertCell(); with(Oobj.rows(Oobj.rows.length-1)) { if(Oobj.rows.length-1<5) { cells(0).colSpan= 4; cells(0).insertAdjacentHTML('beforeEnd','<hr class=\"menuhr\" size=\"1\" width=\"95%\">'); } } } function MtrOver(obj) { return sub_over; function sub_over() { var sonid = obj.id.substring(2,obj.id.length); var topobj = obj.parentElement.parentElement; NowSubMenu = topobj.id; if(obj.className==\"menutrout\") { mouseWave(); } HideMenu(1); SubMenuList[returnIndex(NowSubMenu)] = NowSubMenu; ShowTheMenu(sonid,MPreturn(sonid)); SubMenuList[returnIndex(obj.id)] = sonid; if(topobj.oldTR) { eval(topobj.oldTR+'.className = \"menutrout\"'); } obj.className = \"menutrin\"; topobj.oldTR = obj.id; } } function LtrOver(obj) { return sub_over; function sub_over() { var topobj = obj.parentElement.parentElement; NowSubMenu = topobj.id; HideMenu(1);";
			// ShowTheMenu places a submenu by quadrant: 0 right and down, 1 right and up, 2 left
			// and down, 3 left and up. It then fades the submenu in on a timer.
			thetext=thetext+"SubMenuList[returnIndex(NowSubMenu)] = NowSubMenu; if(topobj.oldTR) { eval(topobj.oldTR+'.className = \"menutrout\"'); } obj.className = \"menutrin\"; topobj.oldTR = obj.id; } } function LtrOut(obj) { return sub_out; function sub_out() { var topobj = obj.parentElement.parentElement; obj.className = \"menutrout\"; topobj.oldTR = false; } } function MtrClick(obj) { return sub_click; function sub_click() { if(obj.cells(1).all.tags(\"A\").length>0) { obj.cells(1).all.tags(\"A\")(0).click(); } } } function returnIndex(str) { return (str.split(\"_\").length-3) } function ShowTheMenu(obj,num){ var topobj = eval(obj.substring(0,obj.length-2)); var trobj = eval(\"tr\"+obj); var obj = eval(obj); if(num==0) { with(obj.style) { pixelLeft = topobj.style.pixelLeft +topobj.offsetWidth; pixelTop = topobj.style.pixelTop + trobj.offsetTop; } } if(num==1) { with(obj.style) { pixelLeft = topobj.style.pixelLeft + topobj.offsetWidth; pixelTop = topobj.style.pixelTop + trobj.offsetTop + trobj.offsetHeight - obj.offsetHeight; } } if(num==2) { with(obj.style) { pixelLeft = topobj.style.pixelLeft - obj.offsetWidth; pixelTop = topobj.style.pixelTop + trobj.offsetTop; } } if(num==3) { with(obj.style) { pixelLeft = topobj.style.pixelLeft - obj.offsetWidth; pixelTop = topobj.style.pixelTop + trobj.offsetTop + trobj.offsetHeight - obj.offsetHeight; } } obj.style.visibility = \"visible\"; if(obj.alphaing) { clearInterval(obj.alphaing); } obj.alphaing = setInterval(\"menu_alpha_up(\"+obj.id+\",\"+alphaStep+\")\",menuSpeed); }";
			// MMPreturn adds 2 when the menu would overflow the right edge and 1 when it would
			// overflow the bottom. A menu too wide and too tall gives 3. The fade functions change
			// the opacity by alphaStep every menuSpeed milliseconds.
			thetext=thetext+"function HideMenu(num){ var thenowMenu = \"\"; var obj = null; if(num==1) { thenowMenu = NowSubMenu } for(i=SubMenuList.length-1;i>=0;i--) { if(SubMenuList[i]&&SubMenuList[i]!=thenowMenu) { obj = eval(SubMenuList[i]); if(obj.alphaing) { clearInterval(obj.alphaing); } obj.alphaing = setInterval(\"menu_alpha_down(\"+obj.id+\",\"+alphaStep+\")\",menuSpeed); obj.style.visibility = \"hidden\"; eval(\"tr\"+SubMenuList[i]).className = \"menutrout\"; SubMenuList[i] = null; } else { if(SubMenuList[i]==thenowMenu) { return; } } } NowSubMenu = \"\";}function MMPreturn(){ var obj = eval(JustMenuID); var x = event.clientX; var y = event.clientY; var judgerX = x + obj.offsetWidth; var judgerY = y + obj.offsetHeight; var px = 0; var py = 0; if(judgerX>document.body.clientWidth) { px = 2; } if(judgerY>document.body.clientHeight) { py = 1; } return (px+py);}function MPreturn(obj){ var topobj = eval(obj.substring(0,obj.length-2)); var trobj = eval(\"tr\"+obj); var x = topobj.style.pixelLeft + topobj.offsetWidth; var y = topobj.style.pixelTop + trobj.offsetTop; obj = eval(obj); var judgerY = obj.offsetHeight + y; var judgerX = obj.offsetWidth + x; var py = 0; var px = 0; if(judgerY>=document.body.clientHeight) { py = 1; } if(judgerX>= document.body.clientWidth) { px = 2; } return (px+py);} function mouseWave() { if(mouseCanSound) { theBS.src= \""+ImageFolder+"sound.wav\"; } } function menu_alpha_down(obj,num) { var obj = eval(obj); if(obj.filters.Alpha.Opacity > 0 ) { obj.filters.Alpha.Opacity += -num; } else { clearInterval(obj.alphaing); obj.filters.Alpha.Opacity = 0; obj.alphaing = false; obj.style.visibility = \"hidden\"; } } function menu_alpha_up(obj,num) { var obj = eval(obj); if(obj.filters.Alpha.Opacity<100) obj.filters.Alpha.Opacity += num; else { clearInterval(obj.alphaing); obj.filters.Alpha.Opacity = 100; obj.alphaing = false; } } function document.oncontextmenu() { return false; }";
			// A right button release places the menu at the cursor, adjusted by quadrant, and
			// fades it in. Any other button hides it. The three fixed entries, back, reload and
			// upload, use rows 0 to 2. The upload entry shows the Layer2348 form.
			thetext=thetext+" function document.onmouseup() { if(event.button==2) { HideMenu(0); var obj = eval(JustMenuID); obj.style.visibility = \"hidden\"; if(obj.alphaing) { clearInterval(obj.alphaing); } obj.filters.Alpha.Opacity = 0; var judger = MMPreturn(); if(judger==0) { with(obj.style) { pixelLeft = event.clientX + document.body.scrollLeft; pixelTop = event.clientY + document.body.scrollTop; } } if(judger==1) { with(obj.style) {pixelLeft = event.clientX + document.body.scrollLeft; pixelTop = event.clientY - obj.offsetHeight + document.body.scrollTop; } } if(judger==2) { with(obj.style) {pixelLeft = event.clientX + document.body.scrollLeft; pixelTop = event.clientY + document.body.scrollTop; } } if(judger==3) { with(obj.style) {pixelLeft = event.clientX + document.body.scrollLeft; pixelTop = event.clientY - obj.offsetHeight + document.body.scrollTop; } } obj.style.visibility = \"visible\"; obj.alphaing = setInterval(\"menu_alpha_up(\"+obj.id+\",\"+alphaStep+\")\",menuSpeed); } else {HideMenu(0); var obj = eval(JustMenuID); obj.style.visibility = \"hidden\";} } var one = new MouseMenu(\"one\"); one.addLink(\"后退\",1,\"javascript:window.history.back(1);\",\"\",\"返回前一页\",1); one.addLink(\"刷新\",2,\"javascript:location.reload();\",\"\",\"刷新页面\",2);one.addLink(\"上传文件\",10,\"javascript:MM_showHideLayers('Layer2348','','show');\",\"\",\"上传文件\",3);";
			// Folder menu entries navigate to this page with mdname, ReFdName and NewFd, or
			// delfdname, each with fdname. Render's action blocks read these. When showdel is "0"
			// the delete entry only shows an alert.
			thetext=thetext+"function makemenu(fdname,fdurl,pageurl,strtarget,showdel) { if(event.button==2) { one.addLink(\"在[\" + fdurl + \"]下创建新文件夹\",4,\"javascript:maketheurl('\" + fdurl + \"');\",\"\",\"在选定路径创建一个新的文件夹\",3); var thedeltext; if(showdel==\"0\") { thedeltext=\"javascript:window.alert('您不能删除该文件夹');\"; } else{ thedeltext=\"?delfdname=\" + escape(fdname) + \"&fdname=\" + escape(pageurl); } one.addLink(\"更改名称[\" + fdname + \"]\",5,\"javascript:retheurl('\" + fdurl + \"','\" + pageurl + \"','\" + fdname + \"');\",\"\",\"为选定的文件夹更改名称\",4); one.addLink(\"删除[\" + fdname + \"]\",3,thedeltext,\"\",\"删除选定的文件夹\",5); } else { HideMenu(0); } } function retheurl(strurl,pageurl,fdname) { var msgvalue = prompt(\"请输入新的文件夹名称\",fdname); if(msgvalue==\"\") { alert('您没有输入文件夹的名称,请再试一次'); } else if(msgvalue==null) { } else { navigate(\"?ReFdName=\" + escape(strurl) + \"&NewFd=\" + escape(msgvalue) + \"&fdname=\" + escape(pageurl)); } } function maketheurl(strurl) { var msgvalue = prompt(\"请输入文件夹名称\",\"新建文件夹\"); if(msgvalue==\"\") { alert('您没有输入文件夹的名称,请再试一次'); } else if(msgvalue==null) { } else { navigate(\"?mdname=\" + escape(msgvalue) + \"&fdname=\" + escape(strurl)); } } function makemenub(fdname,fdurl,pageurl,strtarget,showdel) { if(event.button==2) { one.addLink(\"在[\" + fdurl + \"]下创建新文件夹\",4,\"javascript:maketheurl('\" + fdurl + \"');\",\"\",\"在根目录下创建一个新的文件夹\",3); } } ";
			// File menu entries navigate with refilename, newname and fdname for a rename, or
			// delfilename and fdname for a delete. The file path is relative to RootFolder.
			thetext=thetext+"function makemenua(fdname,fdurl,filename,fileurl) { if(event.button==2) { one.addLink(\"另存为\",8,\"javascript:saveas('\" + fileurl + \"','\" + filename + \"');hiddenthemenu();\",\"\",\"更改选定文件的名称\",3); one.addLink(\"文件更名[\" + fdname + \"]\",8,\"javascript:refile('\" + fdname + \"','\" + fdurl + \"','\" + filename + \"');\",\"\",\"更改选定文件的名称\",4); one.addLink(\"删除[\" + fdname + \"]\",6,\"javascript:delfile('\" + fdname + \"','\" + fdurl + \"');\",\"\",\"删除选定的文件\",5); } } function refile(fdname,fdurl,filename){ var msgvalue1 = prompt('请输入文件名称',filename); if(msgvalue1==\"\") { alert('您没有输入文件的名称,请再试一次'); } else if(msgvalue1==null) { } else { navigate(\"?refilename=\" + escape(fdname) + \"&fdname=\" + escape(fdurl) + \"&newname=\" + escape(msgvalue1)); } } function delfile(fdname,fdurl){window.navigate(\"?delfilename=\" + escape(fdname) + \"&fdname=\" + escape(fdurl));}";
			thetext=thetext+"</script>";
			// Styles for the context menu classes that the script assigns.
			thetext=thetext+"<STYLE>.menutable { BORDER-RIGHT: #307ce8 1px solid; BORDER-TOP: #94bcf3 1px solid; FONT-SIZE: 12px; Z-INDEX: 100; BORDER-LEFT: #307ce8 5px solid; BORDER-BOTTOM: #307ce8 1px solid; POSITION: absolute; BACKGROUND-COLOR: #ffffff } .menutrin { CURSOR: hand; COLOR: #ffffff; BACKGROUND-COLOR: #1a71e6 } .menutrout { CURSOR: hand; COLOR: #000000 } .menutd0 { WIDTH: 28px; HEIGHT: 25px; TEXT-ALIGN: center } .menutd1 { WIDTH: 46px; FONT-FAMILY: Webdings; TEXT-ALIGN: right } .linktd1 { WIDTH: 46px } .menutd2 { WIDTH: 4px } .menuhr { BORDER-RIGHT: #307ce8 1px inset; BORDER-TOP: #307ce8 1px inset; BORDER-LEFT: #307ce8 1px inset; BORDER-BOTTOM: #307ce8 1px inset } </STYLE>";




			// The indexer reads fdname from the query string or the posted form. An upload post
			// keeps fdname because the form posts back to the current address.
			if(Page.Request["fdname"]!=null && Page.Request["fdname"]!="")
			{
				// Strips traversal pieces from the text, then removes "//". For example "/a/../b"
				// becomes "/a//b" and then "/ab". The final containment check is still done by
				// UnderRootFolder.
				strthefd=Page.Request["fdname"].Replace("..","").Replace("../","").Replace("..","").Replace("./","").Replace("//","");

				slashindex=strthefd.LastIndexOf("/");

				
				// Parent path by cutting at the last slash. "/docs/img" becomes "/docs", and
				// "/docs" or a value without a slash becomes "", which is the root.
				parent_fd=slashindex<0?"":strthefd.Remove(slashindex,strthefd.Length-slashindex);

				// Breadcrumb: a link up one level and the current path, whose right-click menu can
				// create, rename or delete this folder.
				thetext=thetext+"<a href='?fdname="+Page.Server.UrlEncode(parent_fd)+"' onMouseup=\"hiddenthemenu();\" title=点击返回上一级目录>【 返回上一级目录["+Page.Server.HtmlEncode(parent_fd)+"] 】</a><table width=100% border =0 ><tr><td>当前路径：『<a href=javascript:; onMouseup=\"makemenu('"+ScriptArg(parent_fd)+"','"+ScriptArg(strthefd)+"','','','1');\">"+Page.Server.HtmlEncode(mRootFolder+Page.Server.UrlDecode(strthefd))+"</a>』</td></tr></table>";

				// The current folder falls back to the root whenever the decoded path resolves
				// outside it or to the root itself. strthefd is cleared so the row links start
				// from the root again.
				nowdirectory=Page.Server.MapPath(mRootFolder+Page.Server.UrlDecode(strthefd));
				//解码后的路径须在根文件夹之下，否则显示根文件夹
				if(!UnderRootFolder(nowdirectory))
				{
					strthefd="";
					nowdirectory=Page.Server.MapPath(mRootFolder);
				}

			}
			else
			{
				strthefd="";
				// At the root, the right-click menu offers only folder creation through makemenub.
				thetext=thetext+"<a href=?fdname= onMouseup=\"makemenub('','','','','1');\" title=点击右键弹出菜单,可以选择新建文件夹>【"+mRootFolder+"】</a><br>";

				nowdirectory=Page.Server.MapPath(mRootFolder);

			}
			// Virtual path of the current folder, the base for upload targets.
			String nowpath=mRootFolder+strthefd;
			
			
			
			// Both counters stay 0 unless a limit is set. The per-file checks below also test the
			// limit first, so the zeros are never compared.
			int file_count=0;
			int folder_size=0;
			// The value is the name of the upload form's submit button, so this block runs only
			// for a post from that form.
			if(Page.Request.Form["thefile_update_ok"]!=null && Page.Request.Form["thefile_update_ok"]!="")
			{
				string errtext="";
				bool stopsave=false;

				
				// When uploads are disabled the post is dropped without any message.
				if(this.mEnableUpfile==true)
				{
					if(mmaxsize>0 || mmaxfile_count>0)
					{
						DirectoryInfo folder=new DirectoryInfo(nowdirectory);
						
						foreach(FileInfo i in folder.GetFiles())
						{
							file_count++; 
							// Each file's size is truncated to whole kilobytes, so files under
							// 1024 bytes add nothing.
							folder_size+=Convert.ToInt32(i.Length/1024);
						}
						if(mmaxfile_count>0)
						{
						// Reaching the limit blocks the whole post. Both messages can appear
						// together.
						if(file_count>=mmaxfile_count)
						{
							stopsave=true;
								errtext="当前目录的文件总数已经达到或超过限制的数量，只有删除其它文件后才能继续上传<br>";
						}
						}
						if(mmaxsize>0)
						{
							if(folder_size>=mmaxsize)
							{

								stopsave=true; 
								
								
								errtext=errtext+"当前目录的文件总尺寸已经达到或超过限制的数量，请删除其它文件后才能继续上传<br>";
							}
						}
						
					}
					if(stopsave==false)
					{
						// Holds every posted file input. Up to five of them are blank when the
						// user fills only some.
						HttpFileCollection uploadfiles=HttpContext.Current.Request.Files; 
						string thestype="";
						string lastfilename;
						string[] filenames; 
						string[] filenameforValidate;
						int upfilesize; 
						string UploadedFilesnameSource="";

						int upfilecount=0;
						upfilecount=uploadfiles.Count;

						for(int i=0;i<=upfilecount-1;i++)
						{
							HttpPostedFile UploadedFile=HttpContext.Current.Request.Files.Get(i); 
							
							string FileName= UploadedFile.FileName;
							// Keeps only the last path segment, dropping any client-side folders
							// sent with the file name.
							filenames  =FileName.Split('\\','/');
							lastfilename=filenames[filenames.Length-1];
							UploadedFilesnameSource=lastfilename;
							// Trailing dots and spaces are removed before the extension is taken.
							// "a.aspx." yields "aspx", "photo.JPG" yields "jpg", and a name
							// without a dot is treated entirely as its extension. An empty file
							// input yields "", which passes this check but fails the size test
							// further down.
							filenameforValidate  =lastfilename.TrimEnd('.',' ').Split('.');
							string upfile_extension=filenameforValidate[filenameforValidate.Length-1];
							upfile_extension=upfile_extension.ToLower(); 
							//此处验证上传的文件类型
							if(this.mDfile.IndexOf("|"+upfile_extension+"|")<0)
							{
								//此处判断文件是否同名
								if(this.mAutoReName && File.Exists(Page.Server.MapPath(nowpath+"/"+lastfilename)))
								{
									// A taken name gets a 14-digit local timestamp and an
									// underscore as prefix. The thumbnail name follows the new
									// name.
									lastfilename=DateTime.Now.ToString("yyyyMMddHHmmss")+"_"+lastfilename; 
									UploadedFilesnameSource=lastfilename;
								}
								lastfilename=nowpath+"/"+lastfilename;

								upfilesize=UploadedFile.ContentLength;
								// The new file's kilobytes are added to the running total. With a
								// 1000 limit, a folder at 990 and an upload of 20480 bytes give
								// 990+20=1010, so the request stops. Files saved earlier in the
								// same post stay.
								if(mmaxsize>0 &&(folder_size+upfilesize/1024)>=mmaxsize)
								{
									Page.Response.Write("<br><font color=red>["+lastfilename+"]上传失败。因为上传的文件超过了限制的总尺寸,请删除部分文件再试</font><br><a href="+Page.Request.Url.AbsolutePath+">点击这里返回</a>"); 
									return; 
								}
								// file_count grows after each saved file, so the limit also
								// applies within one multi-file post.
								if(mmaxfile_count>0 && (file_count+1)>mmaxfile_count)
									
								{
									Page.Response.Write("<br><font color=red>["+lastfilename+"]上传失败。因为当前文件夹的文件总数超过了限制数,请删除部分文件再试</font><br><a href="+Page.Request.Url.AbsolutePath+">点击这里返回</a>"); 
									return; 
								}
							
							
								// Skips blank inputs, which have no content.
								if(upfilesize>0)
								{
									
									try
									{
									// Any save error writes the message and ends Render without
									// the listing.
									UploadedFile.SaveAs(Page.Server.MapPath(lastfilename));
									UploadedFile.InputStream.Close();
									}
									catch(Exception er1)
									{
										Page.Response.Write("上传文件错误：" + er1.Message);
										return;
									}
									folder_size+=upfilesize/1024;
									
									// Thumbnails are tried for every saved upload and skipped for
									// files that do not load as images.
									if(mMiniature_Fd!="")
									{

										if(Directory.Exists(Page.Server.MapPath(mMiniature_Fd))==false)
										{
											UploadedFile.InputStream.Close();
											Page.Response.Write("指定的缩略图路径不存在");
											// Ends the response here. The uploaded file has
											// already been saved.
											Page.Response.End();
										}
										
									System.Drawing.Image.GetThumbnailImageAbort myCallback = new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);
		
										System.Drawing.Image FullsizeImage;
										try
										{
											// Loads the saved copy. The file stays locked until
											// FullsizeImage is disposed.
											FullsizeImage = System.Drawing.Image.FromFile(
												Page.Server.MapPath(lastfilename));
										}
										catch(Exception)
										{
											//不是图片的文件不生成缩略图
											file_count++;
											// Non-image uploads are counted here, because continue
											// skips the normal increment at the end of the loop.
											UploadedFile.InputStream.Close();
											continue;
										}
										decimal imgwidth,imgheight ;
										imgwidth=FullsizeImage.Width;
										imgheight=FullsizeImage.Height;

										// Defaults used when either configured limit is 0 or
										// negative.
										decimal changewidth=new decimal(100);
										decimal changeheight=new decimal(66); 
										if(mMiniature_width>0 && mMiniature_height>0)
										{
											
										
											// Landscape uses the width limit. An 800×600 image
											// with 100×66 gives a width of 100 and a height of
											// 600/800*100=75.
											if(imgwidth>imgheight)
											{

												changewidth=mMiniature_width;
								
												changeheight=imgheight/imgwidth*changewidth;
											}
											else
											{

												// Square and portrait use the height limit. 600×800
												// with 100×66 gives a height of 66 and a width of
												// 49.5, which Convert.ToInt32 rounds to 50.
												changeheight=mMiniature_height;
					
												changewidth=imgwidth/imgheight*changeheight;


											}
										}
										// A side of 0 is replaced by 100 before it is passed to
										// GetThumbnailImage.
										if(changeheight==new decimal(0))
										{
											changeheight=new decimal(100); 
										}
										if(changewidth==new decimal(0))
										{
											changewidth=new decimal(100); 
										}

	
										System.Drawing.Image newImage = FullsizeImage.GetThumbnailImage(Convert.ToInt32(changewidth), Convert.ToInt32(changeheight),myCallback,new IntPtr());
			 
	// Thumbnail path: the thumbnail folder plus the stored file name, for example
	// "thumbs/pic.jpg", with "//" collapsed.
	UploadedFilesnameSource=mMiniature_Fd+"/"+UploadedFilesnameSource; 
										
										UploadedFilesnameSource=UploadedFilesnameSource.Replace("//","/"); 
									
									
										try
										{
											newImage.Save(Page.Server.MapPath(UploadedFilesnameSource)); 
											newImage.Dispose();
											FullsizeImage.Dispose(); 
										}
										catch(Exception erw)
										{
											// On a write error both images are released, so the
											// uploaded file is not left locked, and Render ends.
											newImage.Dispose(); 
											FullsizeImage.Dispose(); 
											UploadedFile.InputStream.Close();
											Page.Response.Write("<br>写入缩略图错误:"+erw.Message);
												return; 
										}
									
									
									}


									
									file_count++; 
									UploadedFile.InputStream.Close();
								}
							}
							else
							{
								// Blocked files only set a marker, and the loop goes on with the
								// rest. One alert covers them all.
								thestype=thestype+"err";
							}
						}
						if(thestype!="")
							Page.Response.Write("<script language=javascript>window.alert('至少有一个文件被限制上传');</script>");
					}
					else
					{
					
						Page.Response.Write("<br><font color=red>"+errtext+"</font><br>"); 

					}
				}
			}

			// Needs all three values that refile sends. Only the new name's extension is checked
			// against Dfile.
			if(mReFile && Page.Request.QueryString["refilename"]!=null && Page.Request.QueryString["newname"]!=null && Page.Request.QueryString["fdname"]!=null)
			{
				string refilename=Page.Request.QueryString["refilename"]; 
				string new_refilename=Page.Request.QueryString["newname"]; 
				String thefdname=Page.Request.QueryString["fdname"]; 

				//验证是否为允许的类型
				
				string[] newnameforValidate=new_refilename.TrimEnd('.',' ').Split('.');

				// Same extension rule as uploads: "a.txt.aspx" yields "aspx" and is refused, with
				// the response ended.
				string theexten=newnameforValidate[newnameforValidate.Length-1];
						
				theexten=theexten.ToLower();
						
						
				if(mDfile.IndexOf("|"+theexten+"|")>-1)
				{
					Page.Response.Write("<script language=javascript>window.alert('您更改的文件名被限制');window.history.back(1);</script>"); 
					Page.Response.End();
				}


				// The old path is RootFolder plus the relative file path from the menu.
				// "UserFolder//docs/a.txt" collapses to "UserFolder/docs/a.txt".
				refilename=Page.Server.UrlDecode(mRootFolder+"/"+refilename);			
				refilename=Page.Server.MapPath(refilename.Replace("//","/")); 
				new_refilename=Page.Server.UrlDecode(new_refilename ); 
				thefdname=Page.Server.UrlDecode(thefdname );
				// The new path is the root, the folder from fdname and the new name, with slashes
				// turned into backslashes before mapping.
				string new_filename=mRootFolder+"\\"+thefdname+"\\"+new_refilename;
				new_filename=new_filename.Replace("/","\\").Replace("\\\\","\\");
				new_filename=Page.Server.MapPath(new_filename);
				// Moves only when both paths are inside the root, the source exists and the target
				// name is free. Otherwise nothing happens and no message is shown.
				if(UnderRootFolder(refilename) && UnderRootFolder(new_filename) && File.Exists(refilename)&& !File.Exists(new_filename))
				{
				File.Move(refilename ,new_filename);
				}
			}

			if(this.mDeleteFile)
			{
				if(Page.Request.QueryString["delfilename"]!=null)
				{
					string thedelfile=Page.Request.QueryString["delfilename"];
					// delfilename is relative to RootFolder, as built by Getfilelist, for example
					// "/docs/a.txt".
					thedelfile=mRootFolder+thedelfile; 
					thedelfile=thedelfile.Replace("//","/");
					thedelfile=Page.Server.MapPath(thedelfile);
					// Requests outside the root and names of missing files are ignored without a
					// message.
					if(UnderRootFolder(thedelfile) && File.Exists(thedelfile))
					{
						File.Delete(thedelfile);
					}
				}
			}


			if(this.mEnableReFolder)
			{
				//改名
				string ReFdName="";
				string NewFd="";
				// NewFd is a bare new name. It is placed next to the old folder, in the old
				// folder's parent.
				NewFd=Page.Request.QueryString["NewFd"];
				if(Page.Request.QueryString["ReFdName"]!=null)
				{
					ReFdName=Page.Request.QueryString["ReFdName"];
					if(ReFdName!="")
					{
					
						ReFdName=Page.Server.UrlDecode(ReFdName);
						// ReFdName is the folder path relative to the root, as passed to makemenu,
						// for example "/docs/img".
						ReFdName=Page.Server.MapPath(mRootFolder+ReFdName);
						ReFdName=ReFdName.Replace("/","\\").Replace("\\\\","\\"); 
		
					

						if(UnderRootFolder(ReFdName) && Directory.Exists(ReFdName))
						{
							NewFd=Page.Server.UrlDecode(NewFd);
							// For "...\UserFolder\docs\img" renamed to "pics", the target is
							// "...\UserFolder\docs\pics".
							NewFd=Directory.GetParent(ReFdName)+"\\"+NewFd;
							NewFd=NewFd.Replace("/","\\").Replace("\\\\","\\").Replace("\\\\","\\"); 
							// Refuses a target outside the root or one that already exists, and
							// writes a short message instead.
							if(UnderRootFolder(NewFd) && !Directory.Exists(NewFd))
							{
								Directory.Move(ReFdName,NewFd);
							}
							else
							{
								Page.Response.Write("不能更名");
							}
						}
					}
				}
			}
			//删除
			if(this.mEnableDeleteFolder)
			{
				string tmpfdname="";
				if(Page.Request.QueryString["delfdname"]!=null)
				{
					tmpfdname=Page.Request.QueryString["delfdname"];
					if(tmpfdname!="")
					{
						tmpfdname=Page.Server.UrlDecode(tmpfdname);
						// The name is taken relative to nowdirectory. The menu's delete link sends
						// the parent folder as fdname, so nowdirectory is that parent here.
						tmpfdname=nowdirectory+"\\"+tmpfdname;
						tmpfdname=tmpfdname.Replace("/","\\").Replace("\\\\","\\");
						if(UnderRootFolder(tmpfdname) && Directory.Exists(tmpfdname))
						{
							// Recursive, so the folder is removed together with everything inside
							// it.
							Directory.Delete(tmpfdname,true);
						}
					}
				}
			}
			//新建
			if(this.mEnableCerateFolder)
			{
				if(Page.Request.QueryString["mdname"]!=null)
				{
					string fullcreatename="";
					fullcreatename=Page.Request.QueryString["mdname"];
					string createdirname="";
					fullcreatename=Page.Server.UrlDecode(fullcreatename);
					// The new folder goes under nowdirectory, and maketheurl sends the
					// right-clicked folder as fdname. A name containing slashes creates nested
					// folders, and CreateDirectory makes any missing levels.
					createdirname=nowdirectory+"\\"+fullcreatename;
					createdirname=createdirname.Replace("/","\\").Replace("\\\\","\\");
					if(UnderRootFolder(createdirname) && !Directory.Exists(createdirname))
					{
						Directory.CreateDirectory(createdirname);
					}
				}
			}






			// List header. Each cell sorts its column on click, and the image_dN elements are the
			// arrows that JM_PowerList toggles. The id ignore keeps this row out of the sort.
			thetext=thetext+"<TABLE cellSpacing=0 cellPadding=0 width='100%' border=0><TBODY><TR><TD id=clearStart><TABLE class=listDataTable id=DataTable onmouseover=JM_HLTr('onMouseOnTr') onmouseout=JM_HLTrRestore('') "+mTable_sty+"><TBODY><tr id=ignore "+mTitle_sty+"><td class=listTableHead onclick=JM_PowerList(0) onyes=head width=50>&nbsp;<IMG SRC=d.gif height=0 id='image_d0'></td><td class=listTableHead onclick=JM_PowerList(1) onyes=head>名称<IMG SRC=d.gif height=0 id='image_d1'></td><td class=listTableHead onclick=JM_PowerList(2) onyes=head>大小(k)<IMG SRC=d.gif height=0 id='image_d2'></td><td class=listTableHead onclick=JM_PowerList(3) onyes=head>类型<IMG SRC=d.gif height=0 id='image_d3'></td><td class=listTableHead onclick=JM_PowerList(4) onyes=head>最后修改时间<IMG SRC=d.gif height=0 id='image_d4'></td></tr>";
			// Return value ignored. The folder rows stay in temptext and come back from the next
			// call.
			Getfdname(nowdirectory,1);
			thetext=thetext+Getfilelist(nowdirectory);

			// Empty trailing row that the sort script copies back as the closing row.
			thetext=thetext+"<TR id=ignore></TR></TBODY></table></TD></TR></TBODY></TABLE>";



			// Upload layer shown by the menu's upload entry. The submit button's name is the value
			// that triggers the upload block in the next request.
			thetext=thetext+"<div id='Layer2348' style='Z-INDEX:1; VISIBILITY:hidden; WIDTH:536px; POSITION:absolute; HEIGHT:115px'> <form action='' method='post' enctype='multipart/form-data' name='form143'> <input type='file' name='file' style='WIDTH: 460px; HEIGHT: 22px' size='57' runat='server'> <br> <input type='file' name='file2' style='WIDTH: 460px; HEIGHT: 22px' size='57' runat='server'> <br> <input type='file' name='file3' style='WIDTH: 460px; HEIGHT: 22px' size='57' runat='server'> <br> <input type='file' name='file4' style='WIDTH: 460px; HEIGHT: 22px' size='57' runat='server'> <br> <input type='file' name='file5' style='WIDTH: 460px; HEIGHT: 22px' size='57' runat='server'> <br> <input type='submit' name='thefile_update_ok' value='上传'> <input name='thefile_update_cancel' type='button' onClick=\"MM_showHideLayers('Layer2348','','hide')\" value='取消'> </form> </div>";

			//处理结束后输出结果
			Page.Response.Write(thetext);

			// Past this fixed cutoff, a faint extra footer line is written after the control's
			// output.
			DateTime theoutdate=DateTime.Parse("2004-12-30");
			if(DateTime.Today>theoutdate)
			{
				Page.Response.Write("<font color=eeeeee>作者联系方式：author@mail.example</a>");
			}

		}
	}
}
