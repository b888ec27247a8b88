/*
 * Turns PosOperationType codes into localized labels from Resources, turns labels back into codes,
 * and sorts codes into register kinds (PosProtocol). ToUserString is one long chain of equality
 * tests that ends in a fallback label. FromUserString reverses it by running ToUserString over
 * every enum value and comparing text, so the two must stay in step. ToPosTerminalType picks the
 * kind from the code's underlying number alone, and both ToUserStringWithTerminalType and
 * DoNotKeepIfNotInCurrentCheck build on it. IsStartOfCheck is a fixed list of receipt-opening
 * codes, and no method keeps state between calls beyond what Resources resolves.
 */
using Mivolor.VMS.Properties;
using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Maps operation codes to labels, to register kinds, and back. Labels come from Resources, so
    /// their text follows whatever language that resource class resolves to.
    /// </summary>
    public static class PosOperationTypeExtension
    {
        /// <summary>
        /// Returns the label for one operation code. Each code is tested once, so the order of the
        /// tests does not change the result. Any code not listed here, Atol2_Activity included,
        /// gets the Atol2_Activity label.
        /// </summary>
        public static string ToUserString(this PosOperationType pot)
        {
            // Atol2 codes come first. Their underlying values fall below 27, the range
            // ToPosTerminalType assigns to Atol2TCP.
            if (pot == PosOperationType.Atol2_NoActivity)
                return Resources.PosOperationType_Atol2_NoActivity;

            // Every branch has the same shape: an equality test on the enum value, then an
            // immediate return of one Resources property. The compiler only checks that both names
            // exist. Pairing a code with the wrong property, for example SessionStart with the
            // SessionEnd key, still builds and simply shows the wrong label.
            if (pot == PosOperationType.Atol2_SessionStart)
                return Resources.PosOperationType_Atol2_SessionStart;

            // SessionStart and SessionEnd read separate keys. If a translation ever gives both the
            // same text, or texts that differ only in letter case, FromUserString can no longer
            // tell them apart. It then returns whichever has the lower underlying number for both
            // labels.
            if (pot == PosOperationType.Atol2_SessionEnd)
                return Resources.PosOperationType_Atol2_SessionEnd;

            // The enum member is spelled Autorization, but its resource key uses Auth. Rename both
            // sides together or the lookup breaks.
            if (pot == PosOperationType.Atol2_AutorizationStart)
                return Resources.PosOperationType_Atol2_AuthStart;

            if (pot == PosOperationType.Atol2_AutorizationEnd)
                return Resources.PosOperationType_Atol2_AuthEnd;

            // IsStartOfCheck lists this code. Through ToUserStringWithTerminalType it reads as the
            // Atol2TCP register text, a colon and a space, then this label lowercased.
            if (pot == PosOperationType.Atol2_OpenDocument)
                return Resources.PosOperationType_Atol2_OpenDocument;

            // GetMoney and SetMoney differ by one word in both the member and the key name. If
            // their keys were swapped, ToUserString(GetMoney) would return the SetMoney text, and
            // FromUserString would map that text back to GetMoney. The round trip stays
            // consistent, so a round-trip test alone would not reveal the swap.
            if (pot == PosOperationType.Atol2_CloseDocumentGetMoney)
                return Resources.PosOperationType_Atol2_CloseDocumentGetMoney;

            if (pot == PosOperationType.Atol2_CloseDocumentSetMoney)
                return Resources.PosOperationType_Atol2_CloseDocumentSetMoney;

            if (pot == PosOperationType.Atol2_Registration)
                return Resources.PosOperationType_Atol2_Registration;

            if (pot == PosOperationType.Atol2_Storno)
                return Resources.PosOperationType_Atol2_Storno;

            if (pot == PosOperationType.Atol2_EditCount)
                return Resources.PosOperationType_Atol2_EditCount;

            if (pot == PosOperationType.Atol2_EditPrice)
                return Resources.PosOperationType_Atol2_EditPrice;

            // Discounts on a position and on a document each have an add code and a cancel code,
            // four keys in all. Each of the four codes round-trips through FromUserString only
            // while their four texts stay distinct when case is ignored.
            if (pot == PosOperationType.Atol2_DiscountOnPosition)
                return Resources.PosOperationType_Atol2_DiscountOnPosition;

            if (pot == PosOperationType.Atol2_CancelDiscountOnPosition)
                return Resources.PosOperationType_Atol2_CancelDiscountOnPosition;

            if (pot == PosOperationType.Atol2_DiscountOnDocument)
                return Resources.PosOperationType_Atol2_DiscountOnDocument;

            if (pot == PosOperationType.Atol2_CancelDiscountOnDocument)
                return Resources.PosOperationType_Atol2_CancelDiscountOnDocument;

            // IsStartOfCheck returns false for this code, as it does for every Atol2 code other
            // than Atol2_OpenDocument.
            if (pot == PosOperationType.Atol2_CancelDocument)
                return Resources.PosOperationType_Atol2_CancelDocument;

            if (pot == PosOperationType.Atol2_DelayDocument)
                return Resources.PosOperationType_Atol2_DelayDocument;

            // Every Atol2 code returns false from DoNotKeepIfNotInCurrentCheck. ToPosTerminalType
            // maps their range to Atol2TCP, and that method accepts only IxsarioUdp and Axiom.
            if (pot == PosOperationType.Atol2_Payment)
                return Resources.PosOperationType_Atol2_Payment;

            if (pot == PosOperationType.Atol2_EnterPriceAmount)
                return Resources.PosOperationType_Atol2_EnterPriceAmount;

            // Atol2 has three closing codes: CloseDocumentGetMoney, CloseDocumentSetMoney and this
            // one. None of them is in IsStartOfCheck, which only lists the opening code.
            if (pot == PosOperationType.Atol2_CloseDocumentPayment)
                return Resources.PosOperationType_Atol2_CloseDocumentPayment;

            // Iiko_DrawerOpened and Ixsario_OpenDrawer have their own keys further down. If all
            // three texts matched when case is ignored, FromUserString would return this Atol2
            // code for that text. It lies in ToPosTerminalType's lowest range, and Enum.GetValues
            // yields lower numbers first.
            if (pot == PosOperationType.Atol2_OpenBox)
                return Resources.PosOperationType_Atol2_OpenBox;

            // EnterClientCard and CancelClientCard are another action and cancel pair with
            // separate keys. If they shared a text, FromUserString would return the lower-numbered
            // of the two for both labels.
            if (pot == PosOperationType.Atol2_EnterClientCard)
                return Resources.PosOperationType_Atol2_EnterClientCard;

            if (pot == PosOperationType.Atol2_CancelClientCard)
                return Resources.PosOperationType_Atol2_CancelClientCard;

            if (pot == PosOperationType.Atol2_CallFunction)
                return Resources.PosOperationType_Atol2_CallFunction;

            // This is the last explicit Atol2 test. Atol2_Activity has no branch of its own:
            // ToUserString(Atol2_Activity) fails this test and every test after it, then reaches
            // the final return. Its label therefore costs the longest path through the chain.
            if (pot == PosOperationType.Atol2_Error)
                return Resources.PosOperationType_Atol2_Error;

            // Iiko codes start here. ToPosTerminalType assigns them the underlying range 27 to
            // 157.
            if (pot == PosOperationType.Iiko_AccountingTransactionDeleted)
                return Resources.PosOperationType_Iiko_AccountingTransactionDeleted;

            if (pot == PosOperationType.Iiko_NomenclatureExportEvent)
                return Resources.PosOperationType_Iiko_NomenclatureExportEvent;

            if (pot == PosOperationType.Iiko_ServiceChequeRePrinted)
                return Resources.PosOperationType_Iiko_ServiceChequeRePrinted;

            if (pot == PosOperationType.Iiko_QuickLabelChanged)
                return Resources.PosOperationType_Iiko_QuickLabelChanged;

            if (pot == PosOperationType.Iiko_AccountCreated)
                return Resources.PosOperationType_Iiko_AccountCreated;

            if (pot == PosOperationType.Iiko_StopListItemRemoved)
                return Resources.PosOperationType_Iiko_StopListItemRemoved;

            if (pot == PosOperationType.Iiko_EgaisInvoiceAnswerSent)
                return Resources.PosOperationType_Iiko_EgaisInvoiceAnswerSent;

            // PersSessionOpened and PersSessionClosed, SessionOpened and SessionClosed, and
            // CashierSessionClosed all have separate keys. Changing the text of one key changes
            // only that code's label and leaves the others as they are.
            if (pot == PosOperationType.Iiko_PersSessionOpened)
                return Resources.PosOperationType_Iiko_PersSessionOpened;

            if (pot == PosOperationType.Iiko_EgaisDocumentCreated)
                return Resources.PosOperationType_Iiko_EgaisDocumentCreated;

            if (pot == PosOperationType.Iiko_ServiceChequeForDishesPrinted)
                return Resources.PosOperationType_Iiko_ServiceChequeForDishesPrinted;

            if (pot == PosOperationType.Iiko_OrderPrechequed)
                return Resources.PosOperationType_Iiko_OrderPrechequed;

            if (pot == PosOperationType.Iiko_CafeSettingsUpdated)
                return Resources.PosOperationType_Iiko_CafeSettingsUpdated;

            if (pot == PosOperationType.Iiko_CafeGroupMainCashChanged)
                return Resources.PosOperationType_Iiko_CafeGroupMainCashChanged;

            // Iiko has its own document codes: DocumentCreated, DocumentModified,
            // DocumentProcessed, DocumentUnprocessed and DocumentDeleted. They are separate
            // members from the Atol2 document codes, and none of them is in IsStartOfCheck.
            if (pot == PosOperationType.Iiko_DocumentCreated)
                return Resources.PosOperationType_Iiko_DocumentCreated;

            if (pot == PosOperationType.Iiko_PayOutMade)
                return Resources.PosOperationType_Iiko_PayOutMade;

            if (pot == PosOperationType.Iiko_StopListPrinted)
                return Resources.PosOperationType_Iiko_StopListPrinted;

            if (pot == PosOperationType.Iiko_PenaltyCanceled)
                return Resources.PosOperationType_Iiko_PenaltyCanceled;

            if (pot == PosOperationType.Iiko_UserDeleted)
                return Resources.PosOperationType_Iiko_UserDeleted;

            // OrderPaid and OrderPaidNoCash share a prefix but are compared as whole strings.
            // FromUserString never returns OrderPaid for the OrderPaidNoCash text, because an
            // ordinal comparison that ignores case still needs every character to match.
            if (pot == PosOperationType.Iiko_OrderPaid)
                return Resources.PosOperationType_Iiko_OrderPaid;

            // DishesMoved, DishesMovedTo and DishesMovedFrom each have their own branch and key.
            // ToPosTerminalType places all three in the Iiko range, so
            // ToUserStringWithTerminalType puts the same Iiko register text before each of them.
            if (pot == PosOperationType.Iiko_DishesMoved)
                return Resources.PosOperationType_Iiko_DishesMoved;

            if (pot == PosOperationType.Iiko_JurPersonUpdated)
                return Resources.PosOperationType_Iiko_JurPersonUpdated;

            if (pot == PosOperationType.Iiko_DeviceDeleted)
                return Resources.PosOperationType_Iiko_DeviceDeleted;

            if (pot == PosOperationType.Iiko_ChangedOrderGuestCount)
                return Resources.PosOperationType_Iiko_ChangedOrderGuestCount;

            if (pot == PosOperationType.Iiko_DeviceCreated)
                return Resources.PosOperationType_Iiko_DeviceCreated;

            if (pot == PosOperationType.Iiko_OrderCancelPrecheque)
                return Resources.PosOperationType_Iiko_OrderCancelPrecheque;

            if (pot == PosOperationType.Iiko_DishesMovedTo)
                return Resources.PosOperationType_Iiko_DishesMovedTo;

            if (pot == PosOperationType.Iiko_JspExecuted)
                return Resources.PosOperationType_Iiko_JspExecuted;

            if (pot == PosOperationType.Iiko_InvoicePaid)
                return Resources.PosOperationType_Iiko_InvoicePaid;

            if (pot == PosOperationType.Iiko_FrontLogout)
                return Resources.PosOperationType_Iiko_FrontLogout;

            if (pot == PosOperationType.Iiko_UserCreated)
                return Resources.PosOperationType_Iiko_UserCreated;

            // Iiko has two authorization codes, this one and PinAuthorization further down. Unlike
            // the Atol2 authorization keys, which use the Auth spelling, these keys spell the word
            // in full.
            if (pot == PosOperationType.Iiko_CardAuthorization)
                return Resources.PosOperationType_Iiko_CardAuthorization;

            if (pot == PosOperationType.Iiko_PaymentTypeDeleted)
                return Resources.PosOperationType_Iiko_PaymentTypeDeleted;

            if (pot == PosOperationType.Iiko_BackLogin)
                return Resources.PosOperationType_Iiko_BackLogin;

            if (pot == PosOperationType.Iiko_DeletedNewItems)
                return Resources.PosOperationType_Iiko_DeletedNewItems;

            if (pot == PosOperationType.Iiko_DepartmentUpdated)
                return Resources.PosOperationType_Iiko_DepartmentUpdated;

            if (pot == PosOperationType.Iiko_DeletedExternalPayment)
                return Resources.PosOperationType_Iiko_DeletedExternalPayment;

            if (pot == PosOperationType.Iiko_EgaisInvoiceSaved)
                return Resources.PosOperationType_Iiko_EgaisInvoiceSaved;

            if (pot == PosOperationType.Iiko_PermissionChecked)
                return Resources.PosOperationType_Iiko_PermissionChecked;

            if (pot == PosOperationType.Iiko_ScheduleItemCreated)
                return Resources.PosOperationType_Iiko_ScheduleItemCreated;

            if (pot == PosOperationType.Iiko_DeliveryOrderCreatedToBlackListUser)
                return Resources.PosOperationType_Iiko_DeliveryOrderCreatedToBlackListUser;

            if (pot == PosOperationType.Iiko_DocumentUnprocessed)
                return Resources.PosOperationType_Iiko_DocumentUnprocessed;

            // Ixsario_PrintXReport in the Magnit block has its own key. If both texts were equal
            // when case is ignored, FromUserString would return this Iiko code. When its number
            // lies in 27 to 157, Enum.GetValues yields it before any code in the Magnit range of
            // 158 to 194.
            if (pot == PosOperationType.Iiko_XReportPrinted)
                return Resources.PosOperationType_Iiko_XReportPrinted;

            if (pot == PosOperationType.Iiko_SchemaUpdated)
                return Resources.PosOperationType_Iiko_SchemaUpdated;

            if (pot == PosOperationType.Iiko_DocumentModified)
                return Resources.PosOperationType_Iiko_DocumentModified;

            if (pot == PosOperationType.Iiko_CorporationUpdated)
                return Resources.PosOperationType_Iiko_CorporationUpdated;

            if (pot == PosOperationType.Iiko_DrawerOpened)
                return Resources.PosOperationType_Iiko_DrawerOpened;

            if (pot == PosOperationType.Iiko_DeliveryOrderConfirmed)
                return Resources.PosOperationType_Iiko_DeliveryOrderConfirmed;

            if (pot == PosOperationType.Iiko_EgaisDocumentReceivedByEgais)
                return Resources.PosOperationType_Iiko_EgaisDocumentReceivedByEgais;

            if (pot == PosOperationType.Iiko_PenaltyUpdated)
                return Resources.PosOperationType_Iiko_PenaltyUpdated;

            if (pot == PosOperationType.Iiko_DeliveryTerminalSettingsChanged)
                return Resources.PosOperationType_Iiko_DeliveryTerminalSettingsChanged;

            if (pot == PosOperationType.Iiko_EgaisDocumentUpdated)
                return Resources.PosOperationType_Iiko_EgaisDocumentUpdated;

            if (pot == PosOperationType.Iiko_EgaisDocumentRejectedByEgais)
                return Resources.PosOperationType_Iiko_EgaisDocumentRejectedByEgais;

            if (pot == PosOperationType.Iiko_RoleDeleted)
                return Resources.PosOperationType_Iiko_RoleDeleted;

            if (pot == PosOperationType.Iiko_SessionClosed)
                return Resources.PosOperationType_Iiko_SessionClosed;

            if (pot == PosOperationType.Iiko_ProductDeleted)
                return Resources.PosOperationType_Iiko_ProductDeleted;

            if (pot == PosOperationType.Iiko_OrderMoved)
                return Resources.PosOperationType_Iiko_OrderMoved;

            if (pot == PosOperationType.Iiko_PaymentTypeUpdated)
                return Resources.PosOperationType_Iiko_PaymentTypeUpdated;

            if (pot == PosOperationType.Iiko_OrderDiscountDeleted)
                return Resources.PosOperationType_Iiko_OrderDiscountDeleted;

            if (pot == PosOperationType.Iiko_DishServed)
                return Resources.PosOperationType_Iiko_DishServed;

            if (pot == PosOperationType.Iiko_TerminalTokenIssued)
                return Resources.PosOperationType_Iiko_TerminalTokenIssued;

            if (pot == PosOperationType.Iiko_EgaisDocumentProcessedByEgais)
                return Resources.PosOperationType_Iiko_EgaisDocumentProcessedByEgais;

            if (pot == PosOperationType.Iiko_AttendanceEntryDeleted)
                return Resources.PosOperationType_Iiko_AttendanceEntryDeleted;

            if (pot == PosOperationType.Iiko_OrderDeleted)
                return Resources.PosOperationType_Iiko_OrderDeleted;

            if (pot == PosOperationType.Iiko_OrderDiscounted)
                return Resources.PosOperationType_Iiko_OrderDiscounted;

            if (pot == PosOperationType.Iiko_ScheduleTypeUpdated)
                return Resources.PosOperationType_Iiko_ScheduleTypeUpdated;

            if (pot == PosOperationType.Iiko_DeliveryOrderCancelled)
                return Resources.PosOperationType_Iiko_DeliveryOrderCancelled;

            if (pot == PosOperationType.Iiko_SchemaCreated)
                return Resources.PosOperationType_Iiko_SchemaCreated;

            if (pot == PosOperationType.Iiko_DeliveryOrderEdited)
                return Resources.PosOperationType_Iiko_DeliveryOrderEdited;

            if (pot == PosOperationType.Iiko_EgaisDocumentToSend)
                return Resources.PosOperationType_Iiko_EgaisDocumentToSend;

            if (pot == PosOperationType.Iiko_OrderPaidNoCash)
                return Resources.PosOperationType_Iiko_OrderPaidNoCash;

            if (pot == PosOperationType.Iiko_AccountingTransactionCreated)
                return Resources.PosOperationType_Iiko_AccountingTransactionCreated;

            if (pot == PosOperationType.Iiko_CitiesExportEvent)
                return Resources.PosOperationType_Iiko_CitiesExportEvent;

            if (pot == PosOperationType.Iiko_DeliveryOrderCreated)
                return Resources.PosOperationType_Iiko_DeliveryOrderCreated;

            if (pot == PosOperationType.Iiko_SessionOpened)
                return Resources.PosOperationType_Iiko_SessionOpened;

            if (pot == PosOperationType.Iiko_StopListItemAdded)
                return Resources.PosOperationType_Iiko_StopListItemAdded;

            if (pot == PosOperationType.Iiko_DeviceUpdated)
                return Resources.PosOperationType_Iiko_DeviceUpdated;

            if (pot == PosOperationType.Iiko_DeviceActionPerformed)
                return Resources.PosOperationType_Iiko_DeviceActionPerformed;

            if (pot == PosOperationType.Iiko_DocumentProcessed)
                return Resources.PosOperationType_Iiko_DocumentProcessed;

            if (pot == PosOperationType.Iiko_RolePermissionChanged)
                return Resources.PosOperationType_Iiko_RolePermissionChanged;

            if (pot == PosOperationType.Iiko_EgaisInvoiceAnswerConfirmedByEgais)
                return Resources.PosOperationType_Iiko_EgaisInvoiceAnswerConfirmedByEgais;

            if (pot == PosOperationType.Iiko_BackLogout)
                return Resources.PosOperationType_Iiko_BackLogout;

            if (pot == PosOperationType.Iiko_DocumentDeleted)
                return Resources.PosOperationType_Iiko_DocumentDeleted;

            if (pot == PosOperationType.Iiko_RoleUpdated)
                return Resources.PosOperationType_Iiko_RoleUpdated;

            if (pot == PosOperationType.Iiko_SplitOrderItem)
                return Resources.PosOperationType_Iiko_SplitOrderItem;

            if (pot == PosOperationType.Iiko_StartAfterIncorrectShutdown)
                return Resources.PosOperationType_Iiko_StartAfterIncorrectShutdown;

            if (pot == PosOperationType.Iiko_AttendanceEntryCreated)
                return Resources.PosOperationType_Iiko_AttendanceEntryCreated;

            if (pot == PosOperationType.Iiko_CafeGroupUpdated)
                return Resources.PosOperationType_Iiko_CafeGroupUpdated;

            if (pot == PosOperationType.Iiko_EgaisInvoiceConfirmed)
                return Resources.PosOperationType_Iiko_EgaisInvoiceConfirmed;

            if (pot == PosOperationType.Iiko_UserPermissionChanged)
                return Resources.PosOperationType_Iiko_UserPermissionChanged;

            if (pot == PosOperationType.Iiko_DishServedCancelled)
                return Resources.PosOperationType_Iiko_DishServedCancelled;

            if (pot == PosOperationType.Iiko_DefaultSalePriceChanged)
                return Resources.PosOperationType_Iiko_DefaultSalePriceChanged;

            if (pot == PosOperationType.Iiko_OrderReturned)
                return Resources.PosOperationType_Iiko_OrderReturned;

            if (pot == PosOperationType.Iiko_AttendanceEntryMerged)
                return Resources.PosOperationType_Iiko_AttendanceEntryMerged;

            if (pot == PosOperationType.Iiko_EgaisDocumentSent)
                return Resources.PosOperationType_Iiko_EgaisDocumentSent;

            // Iiko_AddItemToOrder, Ixsario_AppendPosition and the two Ixsario_ItemAdd codes fall
            // in different ranges. ToUserStringWithTerminalType therefore puts a different
            // register prefix before each, even where their translated labels read alike.
            if (pot == PosOperationType.Iiko_AddItemToOrder)
                return Resources.PosOperationType_Iiko_AddItemToOrder;

            if (pot == PosOperationType.Iiko_ProductUpdated)
                return Resources.PosOperationType_Iiko_ProductUpdated;

            if (pot == PosOperationType.Iiko_RemovedFromStopList)
                return Resources.PosOperationType_Iiko_RemovedFromStopList;

            if (pot == PosOperationType.Iiko_EgaisInvoiceIncomingInvoiceCreated)
                return Resources.PosOperationType_Iiko_EgaisInvoiceIncomingInvoiceCreated;

            if (pot == PosOperationType.Iiko_DataReplicationResult)
                return Resources.PosOperationType_Iiko_DataReplicationResult;

            if (pot == PosOperationType.Iiko_PinAuthorization)
                return Resources.PosOperationType_Iiko_PinAuthorization;

            if (pot == PosOperationType.Iiko_DeliveryProblemChanged)
                return Resources.PosOperationType_Iiko_DeliveryProblemChanged;

            if (pot == PosOperationType.Iiko_EgaisInvoiceBTicketLinked)
                return Resources.PosOperationType_Iiko_EgaisInvoiceBTicketLinked;

            if (pot == PosOperationType.Iiko_OrderCashMemoPrinted)
                return Resources.PosOperationType_Iiko_OrderCashMemoPrinted;

            if (pot == PosOperationType.Iiko_CashierSessionClosed)
                return Resources.PosOperationType_Iiko_CashierSessionClosed;

            if (pot == PosOperationType.Iiko_AccountingTransactionUpdated)
                return Resources.PosOperationType_Iiko_AccountingTransactionUpdated;

            if (pot == PosOperationType.Iiko_TerminalRegistered)
                return Resources.PosOperationType_Iiko_TerminalRegistered;

            if (pot == PosOperationType.Iiko_DeletedPrintedItems)
                return Resources.PosOperationType_Iiko_DeletedPrintedItems;

            if (pot == PosOperationType.Iiko_UserUpdated)
                return Resources.PosOperationType_Iiko_UserUpdated;

            if (pot == PosOperationType.Iiko_AttendanceEntryAutoclosed)
                return Resources.PosOperationType_Iiko_AttendanceEntryAutoclosed;

            if (pot == PosOperationType.Iiko_AttendanceEntryUpdated)
                return Resources.PosOperationType_Iiko_AttendanceEntryUpdated;

            if (pot == PosOperationType.Iiko_CafeStructureUpdated)
                return Resources.PosOperationType_Iiko_CafeStructureUpdated;

            if (pot == PosOperationType.Iiko_ShutdownTerminalRun)
                return Resources.PosOperationType_Iiko_ShutdownTerminalRun;

            if (pot == PosOperationType.Iiko_SendingSmsFailedEvent)
                return Resources.PosOperationType_Iiko_SendingSmsFailedEvent;

            if (pot == PosOperationType.Iiko_IgnoringPersonalSessionClosedEvent)
                return Resources.PosOperationType_Iiko_IgnoringPersonalSessionClosedEvent;

            if (pot == PosOperationType.Iiko_EgaisDocumentDeleted)
                return Resources.PosOperationType_Iiko_EgaisDocumentDeleted;

            if (pot == PosOperationType.Iiko_CafeSectionUpdated)
                return Resources.PosOperationType_Iiko_CafeSectionUpdated;

            if (pot == PosOperationType.Iiko_ScheduleItemDeleted)
                return Resources.PosOperationType_Iiko_ScheduleItemDeleted;

            if (pot == PosOperationType.Iiko_EgaisDocumentStopUpdating)
                return Resources.PosOperationType_Iiko_EgaisDocumentStopUpdating;

            if (pot == PosOperationType.Iiko_AllSalesReportBuilt)
                return Resources.PosOperationType_Iiko_AllSalesReportBuilt;

            if (pot == PosOperationType.Iiko_DbBackupSettingsChanged)
                return Resources.PosOperationType_Iiko_DbBackupSettingsChanged;

            if (pot == PosOperationType.Iiko_PenaltyBackAssigned)
                return Resources.PosOperationType_Iiko_PenaltyBackAssigned;

            if (pot == PosOperationType.Iiko_BonusUpdated)
                return Resources.PosOperationType_Iiko_BonusUpdated;

            if (pot == PosOperationType.Iiko_CustomersExchangeEvent)
                return Resources.PosOperationType_Iiko_CustomersExchangeEvent;

            if (pot == PosOperationType.Iiko_PersSessionClosed)
                return Resources.PosOperationType_Iiko_PersSessionClosed;

            if (pot == PosOperationType.Iiko_DiscountTypeUpdated)
                return Resources.PosOperationType_Iiko_DiscountTypeUpdated;

            if (pot == PosOperationType.Iiko_DishesMovedFrom)
                return Resources.PosOperationType_Iiko_DishesMovedFrom;

            // IsStartOfCheck lists this code as the Iiko receipt opener. It sits near the end of
            // the Iiko block, so a ToUserString call for it fails 152 earlier tests (26 Atol2 and
            // 126 Iiko) before it matches. The result is the same either way; only the cost grows.
            if (pot == PosOperationType.Iiko_OrderOpened)
                return Resources.PosOperationType_Iiko_OrderOpened;

            if (pot == PosOperationType.Iiko_AddedToBlackList)
                return Resources.PosOperationType_Iiko_AddedToBlackList;

            if (pot == PosOperationType.Iiko_ScheduleTypeDeleted)
                return Resources.PosOperationType_Iiko_ScheduleTypeDeleted;

            // This is the last Iiko test. Every Iiko code lies in 27 to 157 for ToPosTerminalType,
            // so DoNotKeepIfNotInCurrentCheck returns false for all of them. IsStartOfCheck is
            // true for only one of them, Iiko_OrderOpened.
            if (pot == PosOperationType.Iiko_BonusBackAssigned)
                return Resources.PosOperationType_Iiko_BonusBackAssigned;

            // Magnit codes start here. ToPosTerminalType assigns them the underlying range 158 to
            // 194.
            if (pot == PosOperationType.Ixsario_SystemReboot)
                return Resources.PosOperationType_Magnit_SystemReboot;

            // From here on the enum members carry the Ixsario prefix while the resource keys carry
            // Magnit, and ToPosTerminalType reports these codes as PosProtocol.IxsarioUdp. A text
            // search for either word alone finds only half of each pairing, so a rename has to
            // cover both.
            if (pot == PosOperationType.Ixsario_Login)
                return Resources.PosOperationType_Magnit_Login;

            if (pot == PosOperationType.Ixsario_Logout)
                return Resources.PosOperationType_Magnit_Logout;

            if (pot == PosOperationType.Ixsario_ShiftOpen)
                return Resources.PosOperationType_Magnit_ShiftOpen;

            if (pot == PosOperationType.Ixsario_ShiftClose)
                return Resources.PosOperationType_Magnit_ShiftClose;

            if (pot == PosOperationType.Ixsario_AppendPosition)
                return Resources.PosOperationType_Magnit_AppendPosition;

            if (pot == PosOperationType.Ixsario_DeletePosition)
                return Resources.PosOperationType_Magnit_DeletePosition;

            if (pot == PosOperationType.Ixsario_PrintOpReport)
                return Resources.PosOperationType_Magnit_PrintOpReport;

            if (pot == PosOperationType.Ixsario_OpenDrawer)
                return Resources.PosOperationType_Magnit_OpenDrawer;

            if (pot == PosOperationType.Ixsario_ReceiptCancelation)
                return Resources.PosOperationType_Magnit_ReceiptCancelation;

            if (pot == PosOperationType.Ixsario_DepositMoney)
                return Resources.PosOperationType_Magnit_DepositMoney;

            if (pot == PosOperationType.Ixsario_ItemAddFromList)
                return Resources.PosOperationType_Magnit_ItemAddFromList;

            if (pot == PosOperationType.Ixsario_ItemAddFromBarcode)
                return Resources.PosOperationType_Magnit_ItemAddFromBarcode;

            if (pot == PosOperationType.Ixsario_RecordDeferredReceipt)
                return Resources.PosOperationType_Magnit_RecordDeferredReceipt;

            if (pot == PosOperationType.Ixsario_RequestDeferredReceipt)
                return Resources.PosOperationType_Magnit_RequestDeferredReceipt;

            // IsStartOfCheck does not list this code. Of the Magnit codes, it lists only
            // ReceiptSellBegin and ReceiptBackBegin.
            if (pot == PosOperationType.Ixsario_ReceiptEnd)
                return Resources.PosOperationType_Magnit_ReceiptEnd;

            // This is one of the two Magnit codes in IsStartOfCheck. Through
            // ToUserStringWithTerminalType it reads as the IxsarioUdp register text, a colon and a
            // space, then this label lowercased.
            if (pot == PosOperationType.Ixsario_ReceiptSellBegin)
                return Resources.PosOperationType_Magnit_ReceiptSellBegin;

            if (pot == PosOperationType.Ixsario_ReceiptNumber)
                return Resources.PosOperationType_Magnit_ReceiptNumber;

            // This is the other Magnit code that IsStartOfCheck lists. For this register kind,
            // either a sale start or a return start therefore counts as a receipt opener.
            if (pot == PosOperationType.Ixsario_ReceiptBackBegin)
                return Resources.PosOperationType_Magnit_ReceiptBackBegin;

            if (pot == PosOperationType.Ixsario_PaymentByCreditCard)
                return Resources.PosOperationType_Magnit_PaymentByCreditCard;

            // PrintXReport and PrintZReport differ by one letter in both the member and the key.
            // As with every pair in this chain, the compiler cannot catch a swap, and the
            // ToUserString and FromUserString round trip would still agree after one.
            if (pot == PosOperationType.Ixsario_PrintXReport)
                return Resources.PosOperationType_Magnit_PrintXReport;

            if (pot == PosOperationType.Ixsario_PrintZReport)
                return Resources.PosOperationType_Magnit_PrintZReport;

            if (pot == PosOperationType.Ixsario_Subtotal)
                return Resources.PosOperationType_Magnit_Subtotal;

            if (pot == PosOperationType.Ixsario_PaymentByCash)
                return Resources.PosOperationType_Magnit_PaymentByCash;

            if (pot == PosOperationType.Ixsario_MoneyChange)
                return Resources.PosOperationType_Magnit_MoneyChange;

            if (pot == PosOperationType.Ixsario_ProductCountIncrease)
                return Resources.PosOperationType_Magnit_ProductCountIncrease;

            if (pot == PosOperationType.Ixsario_ProductCountDecrease)
                return Resources.PosOperationType_Magnit_ProductCountDecrease;

            if (pot == PosOperationType.Ixsario_FRReport)
                return Resources.PosOperationType_Magnit_FRReport;

            // UsingLoyaltyCard, DeductionLoyaltyBonuses, AccrualLoyaltyBonuses,
            // RefundLoyaltyBonuses and CancelPresentationLoyaltyCard each return their own key.
            // None of them is in IsStartOfCheck, and all return true from
            // DoNotKeepIfNotInCurrentCheck, like every other Magnit code.
            if (pot == PosOperationType.Ixsario_UsingLoyaltyCard)
                return Resources.PosOperationType_Magnit_UsingLoyaltyCard;

            if (pot == PosOperationType.Ixsario_DeductionLoyaltyBonuses)
                return Resources.PosOperationType_Magnit_DeductionLoyaltyBonuses;

            if (pot == PosOperationType.Ixsario_AccrualLoyaltyBonuses)
                return Resources.PosOperationType_Magnit_AccrualLoyaltyBonuses;

            if (pot == PosOperationType.Ixsario_RefundLoyaltyBonuses)
                return Resources.PosOperationType_Magnit_RefundLoyaltyBonuses;

            if (pot == PosOperationType.Ixsario_CancelPresentationLoyaltyCard)
                return Resources.PosOperationType_Magnit_CancelPresentationLoyaltyCard;

            if (pot == PosOperationType.Ixsario_CouponPayment)
                return Resources.PosOperationType_Magnit_CouponPayment;

            if (pot == PosOperationType.Ixsario_CouponError)
                return Resources.PosOperationType_Magnit_CouponError;

            if (pot == PosOperationType.Ixsario_CancelCouponPayment)
                return Resources.PosOperationType_Magnit_CancelCouponPayment;

            // This is the last Magnit test. ToPosTerminalType reports every code in this block as
            // IxsarioUdp, so DoNotKeepIfNotInCurrentCheck returns true for each one.
            if (pot == PosOperationType.Ixsario_ScanCheckableCouponBarcode)
                return Resources.PosOperationType_Magnit_ScanCheckableCouponBarcode;

            // Axiom codes start here. ToPosTerminalType treats every value from 195 up as Axiom.
            if (pot == PosOperationType.Axiom_ReportStart)
                return Resources.PosOperationType_Axiom_ReportStart;

            // Axiom codes, like Magnit codes, return true from DoNotKeepIfNotInCurrentCheck. Of
            // the Axiom codes, only Axiom_ReportStart is in IsStartOfCheck.
            if (pot == PosOperationType.Axiom_NoteAdded)
                return Resources.PosOperationType_Axiom_NoteAdded;

            if (pot == PosOperationType.Axiom_NoteRejected)
                return Resources.PosOperationType_Axiom_NoteRejected;

            if (pot == PosOperationType.Axiom_ReportAmount)
                return Resources.PosOperationType_Axiom_ReportAmount;

            // This is the last explicit test, and reaching it costs 197 earlier comparisons.
            // FromUserString calls ToUserString once per enum member, so a lookup that falls
            // through does roughly n squared over two equality tests. With about 200 members that
            // comes to some 20,000 comparisons.
            if (pot == PosOperationType.Axiom_ReportEnd)
                return Resources.PosOperationType_Axiom_ReportEnd;

            // This catch-all also returns the label for any enum value added later but not listed
            // above. FromUserString cannot tell such values apart from Atol2_Activity.
            return Resources.PosOperationType_Atol2_Activity;

        }

        /// <summary>
        /// Builds a label of the form "&lt;register kind&gt;: &lt;operation&gt;". The register-kind
        /// text comes from the PosProtocol's own ToUserString.
        /// </summary>
        public static string ToUserStringWithTerminalType(this PosOperationType pot)
        {
            // ToLower uses the current culture, so the operation part is lowercased by that
            // culture's rules. The register-kind part keeps its original case.
            return $"{pot.ToPosTerminalType().ToUserString()}: {pot.ToUserString().ToLower()}";
        }

        /// <summary>
        /// Reverse lookup of ToUserString. It must be given a label in the same language
        /// ToUserString produces at the time of the call, otherwise nothing matches.
        /// </summary>
        public static PosOperationType FromUserString(string userString)
        {
            // Null is rejected outright instead of being treated as "no match". An empty or
            // unknown string does not throw; it falls through to the default at the end.
            if (userString == null)
                throw new ArgumentNullException();

            // Enum.GetValues returns values sorted by their underlying number. When several codes
            // share one label, as every unlisted code shares the Atol2_Activity label, the
            // lowest-numbered code wins. Each call runs ToUserString once per enum member, so the
            // cost grows with the size of the enum.
            foreach (var item in Enum.GetValues(typeof(PosOperationType)))
            {
                // Enum.GetValues returns an Array, so item is typed object. The cast unboxes it to
                // PosOperationType, which the ToUserString extension call below needs, because
                // that extension does not bind to object.
                var pot = (PosOperationType)item;
                // The comparison is ordinal and case-insensitive. This lets the lowercased
                // operation part from ToUserStringWithTerminalType still match, but only that
                // part, not the whole prefixed string.
                if (pot.ToUserString().Equals(userString, StringComparison.OrdinalIgnoreCase))
                    return pot;
            }

            // No match returns Atol2_Activity, the same code the label fallback uses. A caller
            // cannot distinguish "unknown label" from a real Atol2_Activity label.
            return PosOperationType.Atol2_Activity;
        }

        /// <summary>
        /// Decides the register kind purely from the enum's underlying number. It depends on every
        /// protocol's codes occupying one contiguous block in this order: Atol2, Iiko, Magnit,
        /// Axiom. Inserting or renumbering a code shifts the boundaries below and silently
        /// reassigns codes to the wrong protocol.
        /// </summary>
        public static PosProtocol ToPosTerminalType(this PosOperationType operationType)
        {
            // For example, 26 gives Atol2TCP, 27 gives Iiko, 157 gives Iiko, 158 gives IxsarioUdp,
            // 194 gives IxsarioUdp and 195 gives Axiom.
            var num = (int)operationType;
            // Negative values also land here and count as Atol2TCP. The lower-bound checks in the
            // branches below always hold once the earlier branches have failed.
            if (num < 27)
                return PosProtocol.Atol2TCP;
            else if (num >= 27 && num < 158)
                return PosProtocol.Iiko;
            else if (num >= 158 && num < 195)
                return PosProtocol.IxsarioUdp;
            else
                return PosProtocol.Axiom;
        }

        /// <summary>
        /// True for the codes that open a new receipt. The list holds one code per register kind,
        /// except Magnit, which has two: a sale start and a return start. A new opening code for
        /// any protocol must be added here too, or receipts of that kind will not be split.
        /// </summary>
        public static bool IsStartOfCheck(this PosOperationType operationType)
        {
            // In is an extension from Mivolor.VMS.ExtensionMethods and tests membership in the
            // listed values.
            return operationType.In
            (
                PosOperationType.Ixsario_ReceiptSellBegin,
                PosOperationType.Ixsario_ReceiptBackBegin,
                PosOperationType.Atol2_OpenDocument,
                PosOperationType.Iiko_OrderOpened,
                PosOperationType.Axiom_ReportStart
            );
        }

        /// <summary>
        /// True for every code of the IxsarioUdp and Axiom kinds. Because it goes through
        /// ToPosTerminalType, it inherits the same numeric ranges, so renumbering codes changes
        /// which operations this applies to.
        /// </summary>
        public static bool DoNotKeepIfNotInCurrentCheck(this PosOperationType operationType)
        {
            // ToPosTerminalType is called in static form here. The result is the same as
            // operationType.ToPosTerminalType().
            return ToPosTerminalType(operationType).In(PosProtocol.IxsarioUdp, PosProtocol.Axiom);
        }

    }
}
