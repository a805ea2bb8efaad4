// Client side of the Office 2007 ribbon controls. Each control renders
// "<ClientMemberName> = new <ClassName>("<ClientID>");", so every class that renders has a
// constructor here. Each object reads its control's shared state, the JSON object that the server
// writes into the hidden field "<ClientID>_SharedState".
function SharedStateControl(clientID) {
	this.clientID = clientID;
	this.refreshSharedState();
}

// Re-reads the shared state from the control's hidden field.
SharedStateControl.prototype.refreshSharedState = function () {
	var field = document.getElementById(this.clientID + "_SharedState");
	this.sharedState = field && field.value ? JSON.parse(field.value) : {};
};

// Answers the control's Enabled value; a control without one is enabled.
SharedStateControl.prototype.getEnabled = function () {
	return this.sharedState.Enabled !== false;
};

["ApplicationBar", "LargeRibbonButton", "SmallRibbonButton", "QuickAccessRibbonButton",
	"RibbonGroup", "RibbonSeparator", "RibbonResizingManager"].forEach(function (className) {
	window[className] = function (clientID) {
		SharedStateControl.call(this, clientID);
	};
	window[className].prototype = SharedStateControl.prototype;
});
