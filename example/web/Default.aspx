<%@ Page Language="C#" %>
<%@ Register TagPrefix="fm" Namespace="filemanager" Assembly="FManager" %>
<html>
<head><title>File manager</title></head>
<body>
<fm:Filemanager id="FileManager1" runat="server" RootFolder="UserFolder" Miniature_Fd="thumbnails" />
</body>
</html>
