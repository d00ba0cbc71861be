using System.Runtime.InteropServices;

namespace veltatra.Interop.Office {
	/// <summary>
	/// Specifies the positions of a toolbar.
	/// </summary>
	[ComVisible(false)]
	public enum MsoBarPosition {
		/// <summary>
		/// The control is on the left side of the document.
		/// </summary>
		msoBarLeft = 0,
		/// <summary>
		/// The control is on the top side of the document.
		/// </summary>
		msoBarTop = 1,
		/// <summary>
		/// The control is on the right side of the document.
		/// </summary>
		msoBarRight = 2,
		/// <summary>
		/// The control is on the bottom of the document.
		/// </summary>
		msoBarBottom = 3,
		/// <summary>
		/// The control floats free.
		/// </summary>
		msoBarFloating = 4,
		/// <summary>
		/// The control is a pop-up control.
		/// </summary>
		msoBarPopup = 5,
		/// <summary>
		/// The control is on the menu bar.
		/// </summary>
		msoBarMenuBar = 6
	}

	/// <summary>
	/// Specifies the protection supplied by command bar controls. Used by the Protection property.
	/// </summary>
	[ComVisible(false)]
	public enum MsoBarProtection {
		/// <summary>
		/// No protection. The user can fully customize the command bar.
		/// </summary>
		msoBarNoProtection = 0,
		/// <summary>
		/// The user cannot customize the command bar.
		/// </summary>
		msoBarNoCustomize = 1,
		/// <summary>
		/// The user cannot resize the command bar.
		/// </summary>
		msoBarNoResize = 2,
		/// <summary>
		/// The user cannot move the command bar.
		/// </summary>
		msoBarNoMove = 4,
		/// <summary>
		/// The user cannot change the visibility of the command bar.
		/// </summary>
		msoBarNoChangeVisible = 8,
		/// <summary>
		/// The user cannot change the docking properties.
		/// </summary>
		msoBarNoChangeDock = 16,
		/// <summary>
		/// The user cannot dock the command bar vertically.
		/// </summary>
		msoBarNoVerticalDock = 32,
		/// <summary>
		/// The user cannot dock the command bar horizontally.
		/// </summary>
		msoBarNoHorizontalDock = 64
	}

	/// <summary>
	/// Specifies a state for toggle buttons. Used by the State property.
	/// </summary>
	[ComVisible(false)]
	public enum MsoButtonState {
		/// <summary>
		/// The button is not pressed.
		/// </summary>
		msoButtonUp = 0,
		/// <summary>
		/// The button is pressed.
		/// </summary>
		msoButtonDown = -1,
		/// <summary>
		/// The button is in a mixed state.
		/// </summary>
		msoButtonMixed = 2
	}

	/// <summary>
	/// Specifies the visual style of a button. Use this enumeration with the Style property.
	/// </summary>
	[ComVisible(false)]
	public enum MsoButtonStyle {
		/// <summary>
		/// Show only the style appropriate for the button’s state, such as if it is on a toolbar or menu.
		/// </summary>
		msoButtonAutomatic = 0,
		/// <summary>
		/// Show only the button image, never the text.
		/// </summary>
		msoButtonIcon = 1,
		/// <summary>
		/// Show only the button text, never the image.
		/// </summary>
		msoButtonCaption = 2,
		/// <summary>
		/// Show both the button image and the text.
		/// </summary>
		msoButtonIconAndCaption = 3,
		/// <summary>
		/// Show both the button image and the button text trying to wrap the text if that will make the text fit better.
		/// </summary>
		msoButtonIconAndWrapCaption = 7,
		/// <summary>
		/// Show the button image with the button text below the image.
		/// </summary>
		msoButtonIconAndCaptionBelow = 11,
		/// <summary>
		/// Show only the button text and have it wrap if there is a wrap that will make the text better fit.
		/// </summary>
		msoButtonWrapCaption = 14,
		/// <summary>
		/// Show an image with the text below the image and have the text wrap to fit better if possible.
		/// </summary>
		msoButtonIconAndWrapCaptionBelow = 15
	}

    /// <summary>
    /// Specifies the dock position of a custom task pane.
    /// </summary>
    [ComVisible(false)]
    public enum MsoCTPDockPosition
    {
        /// <summary>
        /// The task pane is docked on the left side of the document window.
        /// </summary>
        msoCTPDockPositionLeft = 0x0,
        /// <summary>
        /// The task pane is docked on the top of the document window.
        /// </summary>
        msoCTPDockPositionTop = 0x1,
        /// <summary>
        /// The task pane is docked on the right side of the document window.
        /// </summary>
        msoCTPDockPositionRight = 0x2,
        /// <summary>
        /// The task pane is docked on the bottom of the document window.
        /// </summary>
        msoCTPDockPositionBottom = 0x3,
        /// <summary>
        /// The task pane floats free over the document window.
        /// </summary>
        msoCTPDockPositionFloating = 0x4
    }

    /// <summary>
    /// Specifies a restriction for the dock position of a custom task pane.
    /// </summary>
    [ComVisible(false)]
    public enum MsoCTPDockPositionRestrict
    {
        /// <summary>
        /// No restriction.
        /// </summary>
        msoCTPDockPositionRestrictNone = 0x0,
        /// <summary>
        /// The dock position cannot be changed.
        /// </summary>
        msoCTPDockPositionRestrictNoChange = 0x1,
        /// <summary>
        /// The task pane cannot be docked horizontally.
        /// </summary>
        msoCTPDockPositionRestrictNoHorizontal = 0x2,
        /// <summary>
        /// The task pane cannot be docked vertically.
        /// </summary>
        msoCTPDockPositionRestrictNoVertical = 0x3
    }

	/// <summary>
	/// Specifies a combo box style. Used by the DropDownStyle property.
	/// </summary>
	[ComVisible(false)]
	public enum MsoComboStyle {
		/// <summary>
		/// Standard combo box.
		/// </summary>
		msoComboNormal = 0,
		/// <summary>
		/// Label combo box.
		/// </summary>
		msoComboLabel = 1
	}

	/// <summary>
	/// Specifies the hyperlink behavior of a command bar button. Used with the HyperlinkType property.
	/// </summary>
	[ComVisible(false)]
	public enum MsoCommandBarButtonHyperlinkType {
		/// <summary>
		/// The button has no special behavior (the default).
		/// </summary>
		msoCommandBarButtonHyperlinkNone = 0,
		/// <summary>
		/// Opens the file specified in the hyperlink.
		/// </summary>
		msoCommandBarButtonHyperlinkOpen = 1,
		/// <summary>
		/// Inserts the graphic image specified in the hyperlink.
		/// </summary>
		msoCommandBarButtonHyperlinkInsertPicture = 2
	}

	/// <summary>
	/// Specifies whether the control is used for OLE server operations, client operations, both, or neither.
	/// Used by the OLEUsage property.
	/// </summary>
	[ComVisible(false)]
	public enum MsoControlOLEUsage {
		/// <summary>
		/// The control does not support either client or server operation.
		/// </summary>
		msoControlOLEUsageNeither = 0,
		/// <summary>
		/// The control is used only for OLE server operations.
		/// </summary>
		msoControlOLEUsageServer = 1,
		/// <summary>
		/// The control is used only for OLE client operations.
		/// </summary>
		msoControlOLEUsageClient = 2,
		/// <summary>
		/// The control is used for both server and client operations.
		/// </summary>
		msoControlOLEUsageBoth = 3
	}

	/// <summary>
	/// Specifies the command bar control type. Used by the Type property.
	/// </summary>
	[ComVisible(false)]
	public enum MsoControlType {
        /// <summary>
        /// Custom control.
        /// </summary>
		msoControlCustom = 0,
        /// <summary>
        /// Standard command bar button.
        /// </summary>
		msoControlButton = 1,
        /// <summary>
        /// Generic edit box.
        /// </summary>
		msoControlEdit = 2,
        /// <summary>
        /// List box.
        /// </summary>
		msoControlDropdown = 3,
        /// <summary>
        /// Combo box.
        /// </summary>
		msoControlComboBox = 4,
        /// <summary>
        /// Standard command bar button plus a drop-down list.
        /// </summary>
		msoControlButtonDropdown = 5,
        /// <summary>
        /// Standard command bar button whose drop-down list requires a split menu.
        /// </summary>
		msoControlSplitDropdown = 6,
        /// <summary>
        /// OCX drop-down list box.
        /// </summary>
		msoControlOCXDropdown = 7,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlGenericDropdown = 8,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlGraphicDropdown = 9,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlPopup = 10,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlGraphicPopup = 11,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlButtonPopup = 12,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlSplitButtonPopup = 13,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlSplitButtonMRUPopup = 14,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlLabel = 15,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlExpandingGrid = 16,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlSplitExpandingGrid = 17,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlGrid = 18,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlGauge = 19,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlGraphicCombo = 20,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlPane = 21,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlActiveX = 22,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlSpinner = 23,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlLabelEx = 24,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlWorkPane = 25,
        /// <summary>
        /// Legacy control type.
        /// </summary>
		msoControlAutoCompleteCombo = 26
	}

	/// <summary>
	/// Specifies the document property type. Used by the Type property of the DocumentProperty object.
	/// </summary>
	[ComVisible(false)]
	public enum MsoDocProperties {
		/// <summary>
		/// Number
		/// </summary>
		msoPropertyTypeNumber = 1,
		/// <summary>
		/// Yes or No
		/// </summary>
		msoPropertyTypeBoolean = 2,
		/// <summary>
		/// Date
		/// </summary>
		msoPropertyTypeDate = 3,
		/// <summary>
		/// String
		/// </summary>
		msoPropertyTypeString = 4,
		/// <summary>
		/// Float
		/// </summary>
		msoPropertyTypeFloat = 5,
	}

	/// <summary>
	/// Specifies the animation used when activating menus.
	/// </summary>
	[ComVisible(false)]
	public enum MsoMenuAnimation {
		/// <summary>
		/// No animation.
		/// </summary>
		msoMenuAnimationNone = 0,
		/// <summary>
		/// Random animation.
		/// </summary>
		msoMenuAnimationRandom = 1,
		/// <summary>
		/// Unfold animation.
		/// </summary>
		msoMenuAnimationUnfold = 2,
		/// <summary>
		/// Slide animation.
		/// </summary>
		msoMenuAnimationSlide = 3
	}

	/// <summary>
	/// Specifies the menu group in which a control appears when an embedded object is edited in place. Used by the OLEMenuGroup property.
	/// </summary>
	[ComVisible(false)]
	public enum MsoOLEMenuGroup {
		/// <summary>
		/// No menu group.
		/// </summary>
		msoOLEMenuGroupNone = -1,
		/// <summary>
		/// File menu.
		/// </summary>
		msoOLEMenuGroupFile = 0,
		/// <summary>
		/// Edit menu.
		/// </summary>
		msoOLEMenuGroupEdit = 1,
		/// <summary>
		/// (Container).
		/// </summary>
		msoOLEMenuGroupContainer = 2,
		/// <summary>
		/// (Object).
		/// </summary>
		msoOLEMenuGroupObject = 3,
		/// <summary>
		/// Window menu.
		/// </summary>
		msoOLEMenuGroupWindow = 4,
		/// <summary>
		/// Help menu.
		/// </summary>
		msoOLEMenuGroupHelp = 5
	}
}
