<%@ Page Language="C#" %>
<%@ Register Assembly="ValdaRex.Web.UI" Namespace="ValdaRex.Web.UI.Office2007" TagPrefix="vr" %>
<%@ Register Assembly="Telerik.WebControls" Namespace="Telerik.WebControls" TagPrefix="rad" %>
<!DOCTYPE html>
<script runat="server">
	protected void PasteButton_Click(object sender, EventArgs e)
	{
		Message.Text = "Paste clicked";
	}

	protected void ApplicationBar_CustomizeClick(object sender, EventArgs e)
	{
		Message.Text = "Customize clicked";
	}
</script>
<html>
<head runat="server">
	<title>Ribbon example</title>
	<script type="text/javascript" src="Office2007Client/Office2007Client.js"></script>
</head>
<body>
	<form id="Form" runat="server">
		<vr:ApplicationBar ID="ApplicationBar" runat="server" ApplicationName="Ribbon Example" DocumentName="Document1"
			ApplicationMenuID="ApplicationMenu" CustomizeMenuID="CustomizeMenu" CustomizeToolTip="Customize Quick Access Toolbar"
			RibbonTabStripID="RibbonTabs" AutoPostBack="true" OnCustomizeClick="ApplicationBar_CustomizeClick">
			<PlaceHolder>
				<vr:QuickAccessRibbonButton ID="SaveButton" runat="server" />
				<vr:QuickAccessRibbonButton ID="UndoButton" runat="server" />
			</PlaceHolder>
		</vr:ApplicationBar>
		<rad:RadMenu ID="ApplicationMenu" runat="server">New, Open, Save</rad:RadMenu>
		<rad:RadMenu ID="CustomizeMenu" runat="server">Show below the Ribbon</rad:RadMenu>
		<rad:RadMenu ID="PasteMenu" runat="server">Paste Special</rad:RadMenu>
		<rad:RadTabStrip ID="RibbonTabs" runat="server" MultiPageID="RibbonPages" SelectedIndex="0">
			<Tabs>
				<rad:Tab Text="Home" />
				<rad:Tab Text="Insert" />
			</Tabs>
		</rad:RadTabStrip>
		<rad:RadMultiPage ID="RibbonPages" runat="server" SelectedIndex="0">
			<rad:RadPageView ID="HomePage" runat="server">
				<vr:RibbonGroup ID="ClipboardGroup" runat="server" CollapseSequence="2" ExpandedWidth="150" CollapsedWidth="50">
					<PlaceHolder>
						<vr:LargeRibbonButton ID="PasteButton" runat="server" Text="Paste" DropDownMenuID="PasteMenu"
							AutoPostBack="true" OnClientClick="window.pasted = true;" OnClick="PasteButton_Click" />
						<vr:ThreeRowLayout ID="ClipboardLayout" runat="server">
							<TopPlaceHolder><vr:SmallRibbonButton ID="CutButton" runat="server" Text="Cut" Enabled="false" DisabledImageUrl="~/Images/Disabled.gif" /></TopPlaceHolder>
							<CenterPlaceHolder><vr:SmallRibbonButton ID="CopyButton" runat="server" Text="Copy" /></CenterPlaceHolder>
							<BottomPlaceHolder><vr:SmallRibbonButton ID="FormatPainterButton" runat="server" Text="Format Painter" /></BottomPlaceHolder>
						</vr:ThreeRowLayout>
					</PlaceHolder>
				</vr:RibbonGroup>
				<vr:RibbonGroup ID="FontGroup" runat="server" CollapseSequence="1" ExpandedWidth="120" CollapsedWidth="50">
					<PlaceHolder>
						<vr:TwoRowLayout ID="FontLayout" runat="server">
							<TopPlaceHolder><vr:SmallRibbonButton ID="BoldButton" runat="server" Text="Bold" Checked="true" /></TopPlaceHolder>
							<BottomPlaceHolder><vr:SmallRibbonButton ID="ItalicButton" runat="server" Text="Italic" /></BottomPlaceHolder>
						</vr:TwoRowLayout>
						<vr:RibbonSeparator ID="FontSeparator" runat="server" />
						<vr:LargeRibbonButton ID="StylesButton" runat="server" Text="Change Styles" />
					</PlaceHolder>
				</vr:RibbonGroup>
			</rad:RadPageView>
			<rad:RadPageView ID="InsertPage" runat="server">
				<vr:RibbonGroup ID="TablesGroup" runat="server" ExpandedWidth="60" CollapsedWidth="50">
					<PlaceHolder>
						<vr:LargeRibbonButton ID="TableButton" runat="server" Text="Table" />
					</PlaceHolder>
				</vr:RibbonGroup>
			</rad:RadPageView>
		</rad:RadMultiPage>
		<vr:RibbonResizingManager ID="ResizingManager" runat="server" />
		<asp:Label ID="Message" runat="server" />
	</form>
</body>
</html>
