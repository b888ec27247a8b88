namespace Mivolor.VMS
{
	/// <summary>
	/// Тип кассового протокола
	/// </summary>
	public enum PosProtocol
	{
		/// <summary>
		/// Кассы с протоколом FPrn.dll
		/// </summary>
		Atol2TCP = 0x0,

		/// <summary>
		/// Кассы с протоколом iiko
		/// </summary>
		Iiko = 0x1,

		/// <summary>
		/// Кассы с протоколом JSON
		/// </summary>
		Json = 0x2,

		/// <summary>
		/// Кассы с протоколом UDP Ixsario
		/// </summary>
		IxsarioUdp = 0x3,

		/// <summary>
		/// Кассы с протоколом Аксиом-Каталог
		/// </summary>
		Axiom = 0x4,
	}

	/// <summary>
	/// Тип кассового события
	/// Информация по протоколу: http://wiki.shtrih-m.ru/index.php/CashPro_837/ru.
	/// </summary>
	public enum PosOperationType
	{
		/// <summary>
		/// ChequeActivity
		/// </summary>
		Atol2_Activity = 0x0,

		/// <summary>
		/// ChequeNoActivity
		/// </summary>
		Atol2_NoActivity = 0x1,

		/// <summary>
		/// SessionStarted
		/// </summary>
		Atol2_SessionStart = 0x2,

		/// <summary>
		/// SessionEnded
		/// </summary>
		Atol2_SessionEnd = 0x3,

		/// <summary>
		/// AuthorizationStarted
		/// </summary>
		Atol2_AutorizationStart = 0x4,

		/// <summary>
		/// AuthorizationEnded
		/// </summary>
		Atol2_AutorizationEnd = 0x5,

		/// <summary>
		/// OpenCheckDocument
		/// </summary>
		Atol2_OpenDocument = 0x6,

		/// <summary>
		/// CloseCheck (Cash = 0)
		/// </summary>
		Atol2_CloseDocumentGetMoney = 0x7,

		/// <summary>
		/// CloseCheck (Cash != 0)
		/// </summary>
		Atol2_CloseDocumentSetMoney = 0x8,

		/// <summary>
		/// EnterPLU
		/// </summary>
		Atol2_Registration = 0x9,

		/// <summary>
		/// Cancelation
		/// </summary>
		Atol2_Storno = 0xA,

		/// <summary>
		/// EnterPLUCount
		/// </summary>
		Atol2_EditCount = 0xB,

		/// <summary>
		/// EnterPLUPrice
		/// </summary>
		Atol2_EditPrice = 0xC,

		/// <summary>
		/// DiscountSumOnPosition
		/// </summary>
		Atol2_DiscountOnPosition = 0xD,

		/// <summary>
		/// DiscountSumOnPositionCancel
		/// </summary>
		Atol2_CancelDiscountOnPosition = 0xE,

		/// <summary>
		/// DiscountAmount
		/// </summary>
		Atol2_DiscountOnDocument = 0xF,

		/// <summary>
		/// DiscountAmountCancel
		/// </summary>
		Atol2_CancelDiscountOnDocument = 0x10,

		/// <summary>
		/// CancelCheck
		/// </summary>
		Atol2_CancelDocument = 0x11,

		/// <summary>
		/// DelayCheck
		/// </summary>
		Atol2_DelayDocument = 0x12,

		/// <summary>
		/// Payment
		/// </summary>
		Atol2_Payment = 0x13,

		/// <summary>
		/// EnterDocumentPrice
		/// </summary>
		Atol2_EnterPriceAmount = 0x14,

		/// <summary>
		/// CloseCheck (Cash != 0) || CloseCheck (Cash = 0)
		/// </summary>
		Atol2_CloseDocumentPayment = 0x15,

		/// <summary>
		/// DrawerOpened
		/// </summary>
		Atol2_OpenBox = 0x16,

		/// <summary>
		/// LoadClientCard
		/// </summary>
		Atol2_EnterClientCard = 0x17,

		/// <summary>
		/// UnLoadClientCard
		/// </summary>
		Atol2_CancelClientCard = 0x18,

		/// <summary>
		/// WorkBuffer
		/// </summary>
		Atol2_CallFunction = 0x19,

		/// <summary>
		/// ErrorMessage
		/// </summary>
		Atol2_Error = 0x1A,


		// Iiko

		/// <summary>
		/// Iiko_AccountingTransactionDeleted
		/// </summary>
		Iiko_AccountingTransactionDeleted = 0x1B,

		/// <summary>
		/// Iiko_NomenclatureExportEvent
		/// </summary>
		Iiko_NomenclatureExportEvent = 0x1C,

		/// <summary>
		/// Iiko_BonusCanceled
		/// </summary>
		Iiko_BonusCanceled = 0x1D,

		/// <summary>
		/// Iiko_ServiceChequeRePrinted
		/// </summary>
		Iiko_ServiceChequeRePrinted = 0x1E,

		/// <summary>
		/// Iiko_QuickLabelChanged
		/// </summary>
		Iiko_QuickLabelChanged = 0x1F,

		/// <summary>
		/// Iiko_AccountCreated
		/// </summary>
		Iiko_AccountCreated = 0x20,

		/// <summary>
		/// Iiko_StopListItemRemoved
		/// </summary>
		Iiko_StopListItemRemoved = 0x21,

		/// <summary>
		/// Iiko_EgaisInvoiceAnswerSent
		/// </summary>
		Iiko_EgaisInvoiceAnswerSent = 0x22,

		/// <summary>
		/// Iiko_PersSessionOpened
		/// </summary>
		Iiko_PersSessionOpened = 0x23,

		/// <summary>
		/// Iiko_EgaisDocumentCreated
		/// </summary>
		Iiko_EgaisDocumentCreated = 0x24,

		/// <summary>
		/// Iiko_ServiceChequeForDishesPrinted
		/// </summary>
		Iiko_ServiceChequeForDishesPrinted = 0x25,

		/// <summary>
		/// Iiko_OrderPrechequed
		/// </summary>
		Iiko_OrderPrechequed = 0x26,

		/// <summary>
		/// Iiko_CafeSettingsUpdated
		/// </summary>
		Iiko_CafeSettingsUpdated = 0x27,

		/// <summary>
		/// Iiko_CafeGroupMainCashChanged
		/// </summary>
		Iiko_CafeGroupMainCashChanged = 0x28,

		/// <summary>
		/// Iiko_DocumentCreated
		/// </summary>
		Iiko_DocumentCreated = 0x29,

		/// <summary>
		/// Iiko_PayOutMade
		/// </summary>
		Iiko_PayOutMade = 0x2A,

		/// <summary>
		/// Iiko_StopListPrinted
		/// </summary>
		Iiko_StopListPrinted = 0x2B,

		/// <summary>
		/// Iiko_PenaltyCanceled
		/// </summary>
		Iiko_PenaltyCanceled = 0x2C,

		/// <summary>
		/// Iiko_UserDeleted
		/// </summary>
		Iiko_UserDeleted = 0x2D,

		/// <summary>
		/// Iiko_OrderPaid
		/// </summary>
		Iiko_OrderPaid = 0x2E,

		/// <summary>
		/// Iiko_DishesMoved
		/// </summary>
		Iiko_DishesMoved = 0x2F,

		/// <summary>
		/// Iiko_JurPersonUpdated
		/// </summary>
		Iiko_JurPersonUpdated = 0x30,

		/// <summary>
		/// Iiko_DeviceDeleted
		/// </summary>
		Iiko_DeviceDeleted = 0x31,

		/// <summary>
		/// Iiko_ChangedOrderGuestCount
		/// </summary>
		Iiko_ChangedOrderGuestCount = 0x32,

		/// <summary>
		/// Iiko_DeviceCreated
		/// </summary>
		Iiko_DeviceCreated = 0x33,

		/// <summary>
		/// Iiko_OrderCancelPrecheque
		/// </summary>
		Iiko_OrderCancelPrecheque = 0x34,

		/// <summary>
		/// Iiko_DishesMovedTo
		/// </summary>
		Iiko_DishesMovedTo = 0x35,

		/// <summary>
		/// Iiko_JspExecuted
		/// </summary>
		Iiko_JspExecuted = 0x36,

		/// <summary>
		/// Iiko_InvoicePaid
		/// </summary>
		Iiko_InvoicePaid = 0x37,

		/// <summary>
		/// Iiko_FrontLogout
		/// </summary>
		Iiko_FrontLogout = 0x38,

		/// <summary>
		/// Iiko_UserCreated
		/// </summary>
		Iiko_UserCreated = 0x39,

		/// <summary>
		/// Iiko_CardAuthorization
		/// </summary>
		Iiko_CardAuthorization = 0x3A,

		/// <summary>
		/// Iiko_PaymentTypeDeleted
		/// </summary>
		Iiko_PaymentTypeDeleted = 0x3B,

		/// <summary>
		/// Iiko_BackLogin
		/// </summary>
		Iiko_BackLogin = 0x3C,

		/// <summary>
		/// Iiko_DeletedNewItems
		/// </summary>
		Iiko_DeletedNewItems = 0x3D,

		/// <summary>
		/// Iiko_DepartmentUpdated
		/// </summary>
		Iiko_DepartmentUpdated = 0x3E,

		/// <summary>
		/// Iiko_DeletedExternalPayment
		/// </summary>
		Iiko_DeletedExternalPayment = 0x3F,

		/// <summary>
		/// Iiko_EgaisInvoiceSaved
		/// </summary>
		Iiko_EgaisInvoiceSaved = 0x40,

		/// <summary>
		/// Iiko_PermissionChecked
		/// </summary>
		Iiko_PermissionChecked = 0x41,

		/// <summary>
		/// Iiko_ScheduleItemCreated
		/// </summary>
		Iiko_ScheduleItemCreated = 0x42,

		/// <summary>
		/// Iiko_DeliveryOrderCreatedToBlackListUser
		/// </summary>
		Iiko_DeliveryOrderCreatedToBlackListUser = 0x43,

		/// <summary>
		/// Iiko_DocumentUnprocessed
		/// </summary>
		Iiko_DocumentUnprocessed = 0x44,

		/// <summary>
		/// Iiko_XReportPrinted
		/// </summary>
		Iiko_XReportPrinted = 0x45,

		/// <summary>
		/// Iiko_SchemaUpdated
		/// </summary>
		Iiko_SchemaUpdated = 0x46,

		/// <summary>
		/// Iiko_DocumentModified
		/// </summary>
		Iiko_DocumentModified = 0x47,

		/// <summary>
		/// Iiko_CorporationUpdated
		/// </summary>
		Iiko_CorporationUpdated = 0x48,

		/// <summary>
		/// Iiko_DrawerOpened
		/// </summary>
		Iiko_DrawerOpened = 0x49,

		/// <summary>
		/// Iiko_DeliveryOrderConfirmed
		/// </summary>
		Iiko_DeliveryOrderConfirmed = 0x4A,

		/// <summary>
		/// Iiko_EgaisDocumentReceivedByEgais
		/// </summary>
		Iiko_EgaisDocumentReceivedByEgais = 0x4B,

		/// <summary>
		/// Iiko_PenaltyUpdated
		/// </summary>
		Iiko_PenaltyUpdated = 0x4C,

		/// <summary>
		/// Iiko_DeliveryTerminalSettingsChanged
		/// </summary>
		Iiko_DeliveryTerminalSettingsChanged = 0x4D,

		/// <summary>
		/// Iiko_EgaisDocumentUpdated
		/// </summary>
		Iiko_EgaisDocumentUpdated = 0x4E,

		/// <summary>
		/// Iiko_EgaisDocumentRejectedByEgais
		/// </summary>
		Iiko_EgaisDocumentRejectedByEgais = 0x4F,

		/// <summary>
		/// Iiko_RoleDeleted
		/// </summary>
		Iiko_RoleDeleted = 0x50,

		/// <summary>
		/// Iiko_SessionClosed
		/// </summary>
		Iiko_SessionClosed = 0x51,

		/// <summary>
		/// Iiko_ProductDeleted
		/// </summary>
		Iiko_ProductDeleted = 0x52,

		/// <summary>
		/// Iiko_OrderMoved
		/// </summary>
		Iiko_OrderMoved = 0x53,

		/// <summary>
		/// Iiko_PaymentTypeUpdated
		/// </summary>
		Iiko_PaymentTypeUpdated = 0x54,

		/// <summary>
		/// Iiko_OrderDiscountDeleted
		/// </summary>
		Iiko_OrderDiscountDeleted = 0x55,

		/// <summary>
		/// Iiko_DishServed
		/// </summary>
		Iiko_DishServed = 0x56,

		/// <summary>
		/// Iiko_TerminalTokenIssued
		/// </summary>
		Iiko_TerminalTokenIssued = 0x57,

		/// <summary>
		/// Iiko_EgaisDocumentProcessedByEgais
		/// </summary>
		Iiko_EgaisDocumentProcessedByEgais = 0x58,

		/// <summary>
		/// Iiko_AttendanceEntryDeleted
		/// </summary>
		Iiko_AttendanceEntryDeleted = 0x59,

		/// <summary>
		/// Iiko_OrderDeleted
		/// </summary>
		Iiko_OrderDeleted = 0x5A,

		/// <summary>
		/// Iiko_OrderDiscounted
		/// </summary>
		Iiko_OrderDiscounted = 0x5B,

		/// <summary>
		/// Iiko_ScheduleTypeUpdated
		/// </summary>
		Iiko_ScheduleTypeUpdated = 0x5C,

		/// <summary>
		/// Iiko_DeliveryOrderCancelled
		/// </summary>
		Iiko_DeliveryOrderCancelled = 0x5D,

		/// <summary>
		/// Iiko_SchemaCreated
		/// </summary>
		Iiko_SchemaCreated = 0x5E,

		/// <summary>
		/// Iiko_DeliveryOrderEdited
		/// </summary>
		Iiko_DeliveryOrderEdited = 0x5F,

		/// <summary>
		/// Iiko_EgaisDocumentToSend
		/// </summary>
		Iiko_EgaisDocumentToSend = 0x60,

		/// <summary>
		/// Iiko_OrderPaidNoCash
		/// </summary>
		Iiko_OrderPaidNoCash = 0x61,

		/// <summary>
		/// Iiko_AccountingTransactionCreated
		/// </summary>
		Iiko_AccountingTransactionCreated = 0x62,

		/// <summary>
		/// Iiko_CitiesExportEvent
		/// </summary>
		Iiko_CitiesExportEvent = 0x63,

		/// <summary>
		/// Iiko_DeliveryOrderCreated
		/// </summary>
		Iiko_DeliveryOrderCreated = 0x64,

		/// <summary>
		/// Iiko_SessionOpened
		/// </summary>
		Iiko_SessionOpened = 0x65,

		/// <summary>
		/// Iiko_StopListItemAdded
		/// </summary>
		Iiko_StopListItemAdded = 0x66,

		/// <summary>
		/// Iiko_DeviceUpdated
		/// </summary>
		Iiko_DeviceUpdated = 0x67,

		/// <summary>
		/// Iiko_DeviceActionPerformed
		/// </summary>
		Iiko_DeviceActionPerformed = 0x68,

		/// <summary>
		/// Iiko_DocumentProcessed
		/// </summary>
		Iiko_DocumentProcessed = 0x69,

		/// <summary>
		/// Iiko_RolePermissionChanged
		/// </summary>
		Iiko_RolePermissionChanged = 0x6A,

		/// <summary>
		/// Iiko_EgaisInvoiceAnswerConfirmedByEgais
		/// </summary>
		Iiko_EgaisInvoiceAnswerConfirmedByEgais = 0x6B,

		/// <summary>
		/// Iiko_BackLogout
		/// </summary>
		Iiko_BackLogout = 0x6C,

		/// <summary>
		/// Iiko_DocumentDeleted
		/// </summary>
		Iiko_DocumentDeleted = 0x6D,

		/// <summary>
		/// Iiko_RoleUpdated
		/// </summary>
		Iiko_RoleUpdated = 0x6E,

		/// <summary>
		/// Iiko_SplitOrderItem
		/// </summary>
		Iiko_SplitOrderItem = 0x6F,

		/// <summary>
		/// Iiko_StartAfterIncorrectShutdown
		/// </summary>
		Iiko_StartAfterIncorrectShutdown = 0x70,

		/// <summary>
		/// Iiko_AttendanceEntryCreated
		/// </summary>
		Iiko_AttendanceEntryCreated = 0x71,

		/// <summary>
		/// Iiko_CafeGroupUpdated
		/// </summary>
		Iiko_CafeGroupUpdated = 0x72,

		/// <summary>
		/// Iiko_EgaisInvoiceConfirmed
		/// </summary>
		Iiko_EgaisInvoiceConfirmed = 0x73,

		/// <summary>
		/// Iiko_UserPermissionChanged
		/// </summary>
		Iiko_UserPermissionChanged = 0x74,

		/// <summary>
		/// Iiko_DishServedCancelled
		/// </summary>
		Iiko_DishServedCancelled = 0x75,

		/// <summary>
		/// Iiko_DefaultSalePriceChanged
		/// </summary>
		Iiko_DefaultSalePriceChanged = 0x76,

		/// <summary>
		/// Iiko_OrderReturned
		/// </summary>
		Iiko_OrderReturned = 0x77,

		/// <summary>
		/// Iiko_AttendanceEntryMerged
		/// </summary>
		Iiko_AttendanceEntryMerged = 0x78,

		/// <summary>
		/// Iiko_EgaisDocumentSent
		/// </summary>
		Iiko_EgaisDocumentSent = 0x79,

		/// <summary>
		/// Iiko_AddItemToOrder
		/// </summary>
		Iiko_AddItemToOrder = 0x7A,

		/// <summary>
		/// Iiko_ProductUpdated
		/// </summary>
		Iiko_ProductUpdated = 0x7B,

		/// <summary>
		/// Iiko_RemovedFromStopList
		/// </summary>
		Iiko_RemovedFromStopList = 0x7C,

		/// <summary>
		/// Iiko_EgaisInvoiceIncomingInvoiceCreated
		/// </summary>
		Iiko_EgaisInvoiceIncomingInvoiceCreated = 0x7D,

		/// <summary>
		/// Iiko_DataReplicationResult
		/// </summary>
		Iiko_DataReplicationResult = 0x7E,

		/// <summary>
		/// Iiko_PinAuthorization
		/// </summary>
		Iiko_PinAuthorization = 0x7F,

		/// <summary>
		/// Iiko_DeliveryProblemChanged
		/// </summary>
		Iiko_DeliveryProblemChanged = 0x80,

		/// <summary>
		/// Iiko_EgaisInvoiceBTicketLinked
		/// </summary>
		Iiko_EgaisInvoiceBTicketLinked = 0x81,

		/// <summary>
		/// Iiko_OrderCashMemoPrinted
		/// </summary>
		Iiko_OrderCashMemoPrinted = 0x82,

		/// <summary>
		/// Iiko_CashierSessionClosed
		/// </summary>
		Iiko_CashierSessionClosed = 0x83,

		/// <summary>
		/// Iiko_AccountingTransactionUpdated
		/// </summary>
		Iiko_AccountingTransactionUpdated = 0x84,

		/// <summary>
		/// Iiko_TerminalRegistered
		/// </summary>
		Iiko_TerminalRegistered = 0x85,

		/// <summary>
		/// Iiko_DeletedPrintedItems
		/// </summary>
		Iiko_DeletedPrintedItems = 0x86,

		/// <summary>
		/// Iiko_UserUpdated
		/// </summary>
		Iiko_UserUpdated = 0x87,

		/// <summary>
		/// Iiko_AttendanceEntryAutoclosed
		/// </summary>
		Iiko_AttendanceEntryAutoclosed = 0x88,

		/// <summary>
		/// Iiko_AttendanceEntryUpdated
		/// </summary>
		Iiko_AttendanceEntryUpdated = 0x89,

		/// <summary>
		/// Iiko_CafeStructureUpdated
		/// </summary>
		Iiko_CafeStructureUpdated = 0x8A,

		/// <summary>
		/// Iiko_ShutdownTerminalRun
		/// </summary>
		Iiko_ShutdownTerminalRun = 0x8B,

		/// <summary>
		/// Iiko_SendingSmsFailedEvent
		/// </summary>
		Iiko_SendingSmsFailedEvent = 0x8C,

		/// <summary>
		/// Iiko_IgnoringPersonalSessionClosedEvent
		/// </summary>
		Iiko_IgnoringPersonalSessionClosedEvent = 0x8D,

		/// <summary>
		/// Iiko_EgaisDocumentDeleted
		/// </summary>
		Iiko_EgaisDocumentDeleted = 0x8E,

		/// <summary>
		/// Iiko_CafeSectionUpdated
		/// </summary>
		Iiko_CafeSectionUpdated = 0x8F,

		/// <summary>
		/// Iiko_ScheduleItemDeleted
		/// </summary>
		Iiko_ScheduleItemDeleted = 0x90,

		/// <summary>
		/// Iiko_EgaisDocumentStopUpdating
		/// </summary>
		Iiko_EgaisDocumentStopUpdating = 0x91,

		/// <summary>
		/// Iiko_AllSalesReportBuilt
		/// </summary>
		Iiko_AllSalesReportBuilt = 0x92,

		/// <summary>
		/// Iiko_DbBackupSettingsChanged
		/// </summary>
		Iiko_DbBackupSettingsChanged = 0x93,

		/// <summary>
		/// Iiko_PenaltyBackAssigned
		/// </summary>
		Iiko_PenaltyBackAssigned = 0x94,

		/// <summary>
		/// Iiko_BonusUpdated
		/// </summary>
		Iiko_BonusUpdated = 0x95,

		/// <summary>
		/// Iiko_CustomersExchangeEvent
		/// </summary>
		Iiko_CustomersExchangeEvent = 0x96,

		/// <summary>
		/// Iiko_PersSessionClosed
		/// </summary>
		Iiko_PersSessionClosed = 0x97,

		/// <summary>
		/// Iiko_DiscountTypeUpdated
		/// </summary>
		Iiko_DiscountTypeUpdated = 0x98,

		/// <summary>
		/// Iiko_DishesMovedFrom
		/// </summary>
		Iiko_DishesMovedFrom = 0x99,

		/// <summary>
		/// Iiko_OrderOpened
		/// </summary>
		Iiko_OrderOpened = 0x9A,

		/// <summary>
		/// Iiko_AddedToBlackList
		/// </summary>
		Iiko_AddedToBlackList = 0x9B,

		/// <summary>
		/// Iiko_ScheduleTypeDeleted
		/// </summary>
		Iiko_ScheduleTypeDeleted = 0x9C,

		/// <summary>
		/// Iiko_BonusBackAssigned
		/// </summary>
		Iiko_BonusBackAssigned = 0x9D,


		// Ixsario

		/// <summary>
		/// Ixsario_SystemReboot
		/// </summary>
		Ixsario_SystemReboot = 0x9E,

		/// <summary>
		/// Ixsario_Login
		/// </summary>
		Ixsario_Login = 0x9F,

		/// <summary>
		/// Ixsario_Logout
		/// </summary>
		Ixsario_Logout = 0xA0,

		/// <summary>
		/// Ixsario_ShiftOpen
		/// </summary>
		Ixsario_ShiftOpen = 0xA1,

		/// <summary>
		/// Ixsario_ShiftClose
		/// </summary>
		Ixsario_ShiftClose = 0xA2,

		/// <summary>
		/// Ixsario_AppendPosition
		/// </summary>
		Ixsario_AppendPosition = 0xA3,

		/// <summary>
		/// Ixsario_DeletePosition
		/// </summary>
		Ixsario_DeletePosition = 0xA4,

		/// <summary>
		/// Ixsario_PrintOpReport
		/// </summary>
		Ixsario_PrintOpReport = 0xA5,

		/// <summary>
		/// Ixsario_OpenDrawer
		/// </summary>
		Ixsario_OpenDrawer = 0xA6,

		/// <summary>
		/// Ixsario_ReceiptCancelation
		/// </summary>
		Ixsario_ReceiptCancelation = 0xA7,

		/// <summary>
		/// Ixsario_DepositMoney
		/// </summary>
		Ixsario_DepositMoney = 0xA8,

		/// <summary>
		/// Ixsario_ItemAddFromList
		/// </summary>
		Ixsario_ItemAddFromList = 0xA9,

		/// <summary>
		/// Ixsario_ItemAddFromBarcode
		/// </summary>
		Ixsario_ItemAddFromBarcode = 0xAA,

		/// <summary>
		/// Ixsario_RecordDeferredReceipt
		/// </summary>
		Ixsario_RecordDeferredReceipt = 0xAB,

		/// <summary>
		/// Ixsario_RequestDeferredReceipt
		/// </summary>
		Ixsario_RequestDeferredReceipt = 0xAC,

		/// <summary>
		/// Ixsario_ReceiptEnd
		/// </summary>
		Ixsario_ReceiptEnd = 0xAD,

		/// <summary>
		/// Ixsario_ReceiptSellBegin
		/// </summary>
		Ixsario_ReceiptSellBegin = 0xAE,

		/// <summary>
		/// Ixsario_ReceiptNumber
		/// </summary>
		Ixsario_ReceiptNumber = 0xAF,

		/// <summary>
		/// Ixsario_ReceiptBackBegin
		/// </summary>
		Ixsario_ReceiptBackBegin = 0xB0,

		/// <summary>
		/// Ixsario_PaymentByCreditCard
		/// </summary>
		Ixsario_PaymentByCreditCard = 0xB1,

		/// <summary>
		/// Ixsario_PrintXReport
		/// </summary>
		Ixsario_PrintXReport = 0xB2,

		/// <summary>
		/// Ixsario_PrintZReport
		/// </summary>
		Ixsario_PrintZReport = 0xB3,

		/// <summary>
		/// Ixsario_Subtotal
		/// </summary>
		Ixsario_Subtotal = 0xB4,

		/// <summary>
		/// Ixsario_PaymentByCash
		/// </summary>
		Ixsario_PaymentByCash = 0xB5,

		/// <summary>
		/// Ixsario_MoneyChange
		/// </summary>
		Ixsario_MoneyChange = 0xB6,

		/// <summary>
		/// Ixsario_ProductCountIncrease
		/// </summary>
		Ixsario_ProductCountIncrease = 0xB7,

		/// <summary>
		/// Ixsario_ProductCountDecrease
		/// </summary>
		Ixsario_ProductCountDecrease = 0xB8,

		/// <summary>
		/// Ixsario_FRReport
		/// </summary>
		Ixsario_FRReport = 0xB9,

		/// <summary>
		/// Ixsario_UsingLoyaltyCard
		/// </summary>
		Ixsario_UsingLoyaltyCard = 0xBA,

		/// <summary>
		/// Ixsario_DeductionLoyaltyBonuses
		/// </summary>
		Ixsario_DeductionLoyaltyBonuses = 0xBB,

		/// <summary>
		/// Ixsario_AccrualLoyaltyBonuses
		/// </summary>
		Ixsario_AccrualLoyaltyBonuses = 0xBC,

		/// <summary>
		/// Ixsario_RefundLoyaltyBonuses
		/// </summary>
		Ixsario_RefundLoyaltyBonuses = 0xBD,

		/// <summary>
		/// Ixsario_CancelPresentationLoyaltyCard
		/// </summary>
		Ixsario_CancelPresentationLoyaltyCard = 0xBE,

		/// <summary>
		/// Ixsario_CouponPayment
		/// </summary>
		Ixsario_CouponPayment = 0xBF,

		/// <summary>
		/// Ixsario_CouponError
		/// </summary>
		Ixsario_CouponError = 0xC0,

		/// <summary>
		/// Ixsario_CancelCouponPayment
		/// </summary>
		Ixsario_CancelCouponPayment = 0xC1,

		/// <summary>
		/// Ixsario_ScanCheckableCouponBarcode
		/// </summary>
		Ixsario_ScanCheckableCouponBarcode = 0xC2,

		// Axiom-Каталог

		/// <summary>
		/// Axiom_ReportStart
		/// </summary>
		Axiom_ReportStart = 0xC3,

		/// <summary>
		/// Axiom_NoteAdded
		/// </summary>
		Axiom_NoteAdded = 0xC4,

		/// <summary>
		/// Axiom_NoteRejected
		/// </summary>
		Axiom_NoteRejected = 0xC5,

		/// <summary>
		/// Axiom_ReportAmount
		/// </summary>
		Axiom_ReportAmount = 0xC6,

		/// <summary>
		/// Axiom_ReportEnd
		/// </summary>
		Axiom_ReportEnd = 0xC7,
	}
}
