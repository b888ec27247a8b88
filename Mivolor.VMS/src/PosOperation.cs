/*
 * Records one cash-register operation and formats it as a single on-screen-display line.
 * GetOSDString skips the types that IsUsableForOSD rejects. It then picks a formatter by the
 * protocol that ToPosTerminalType gives for the operation type, and finally flattens line breaks.
 * String properties map null to an empty string, and copying clones the product.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Mivolor.VMS
{
	/// <summary>
	/// Операция на кассе
	/// </summary>
	[Serializable]
	public class PosOperation : ICloneable
	{
		/// <summary>
		/// Идентификатор pos-терминала
		/// </summary>
		public Guid PosTerminalID { get; set; }
		/// <summary>
		/// Код рабочего места
		/// </summary>
		public int WorkPlaceID { get; set; }
		/// <summary>
		/// Время выполнения операции
		/// </summary>
		public DateTime Time { get; set; }
		/// <summary>
		/// Код кассира
		/// </summary>
		public int UserID { get; set; }
		/// <summary>
		/// Имя кассира
		/// </summary>
		public string UserName {
			get { return _userName; }
			set { _userName = value ?? string.Empty; }
		}
		/// <summary>
		/// Описание выполненной операции
		/// </summary>
		public string Description {
			get { return _description; }
			set { _description = value ?? string.Empty; }
		}
		/// <summary>
		/// Тип выполненной операции
		/// </summary>
		public PosOperationType OperationType { get; set; }
		/// <summary>
		/// Информация о продукте, для которого выполнена операция
		/// </summary>
		public PosOperationProduct Product { get; set; }
		/// <summary>
		/// Номер чека
		/// </summary>
		public string ReceiptNumber {
			get { return _receiptNumber; }
			set { _receiptNumber = value ?? string.Empty; }
		}

		public bool IsUsableForOSD {
			get {
				// Types in the NotIn list get no display text from GetOSDString.
				return OperationType.NotIn(PosOperationType.Atol2_NoActivity, PosOperationType.Atol2_Activity, PosOperationType.Atol2_CallFunction);
			}
		}

		string _userName = string.Empty;
		string _description = string.Empty;
		string _receiptNumber = string.Empty;
		#region Constructors

		public PosOperation()
		{
		}

		public PosOperation(PosOperation operation)
		{
			if( operation == null ) {
				throw new ArgumentNullException();
			}

			PosTerminalID = operation.PosTerminalID;
			WorkPlaceID = operation.WorkPlaceID;
			Time = operation.Time;
			UserID = operation.UserID;
			UserName = operation.UserName;
			Description = operation.Description;
			OperationType = operation.OperationType;
			// The product is cloned rather than shared, so editing the copy's product leaves the
			// source unchanged; a null product stays null.
			Product = operation.Product != null ? (PosOperationProduct)operation.Product.Clone() : null;
			ReceiptNumber = operation.ReceiptNumber;
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new PosOperation(this);
		}

		#endregion

		//------------------------------------------------------------------------
		/// <summary>
		/// Возвращает OSD-строку
		/// </summary>
		public string GetOSDString()	{
			// Because the result starts empty, an unhandled protocol still reaches the final join
			// and returns an empty string. The join replaces each line break with one space, so
			// "A\r\nB\nC" becomes "A B C"; \r\n is tried before \n and \r, so it counts as a
			// single break.
			string result = string.Empty;
			if( IsUsableForOSD ) {
				// Only three protocols have formatters; any other protocol leaves the result
				// empty.
				switch( OperationType.ToPosTerminalType() ) {
				case PosProtocol.Atol2TCP:
					result = GetAtol2OSDText();
					break;
				case PosProtocol.IxsarioUdp:
					result = GetIxsarioUdpOSDText();
					break;
				case PosProtocol.Axiom:
					result = GetAxiomOSDText();
					break;
				}
			}
			//Do remove \r\n
			return string.Join(" ", Regex.Split(result, @"(?:\r\n|\n|\r)"));
		}

		//------------------------------------------------------------------------
		string GetAtol2OSDText() {
			string result = string.Empty;

			// For 14:05:09 and cashier 7 the line starts "14:05:09 (7): ". The type text follows,
			// then ": " and the product name when a non-blank name exists.
			result += Time.ToString("HH:mm:ss") + " (" + UserID.ToString() + "): ";
			result += OperationType.ToUserString();
			if( Product != null && !string.IsNullOrWhiteSpace(Product.ProductName) ) {
				result += ": " + Product.ProductName;
			}
			return result;
		}

		//------------------------------------------------------------------------
		string GetIxsarioUdpOSDText() {
			// Item-add operations produce no display text.
			if( OperationType.In(PosOperationType.Ixsario_ItemAddFromBarcode, PosOperationType.Ixsario_ItemAddFromList) ) {
				return string.Empty;
			}

			string tmpBufstr = OperationType.ToUserString();
			if( OperationType.In(PosOperationType.Ixsario_ReceiptSellBegin, PosOperationType.Ixsario_ReceiptBackBegin) ) {
				// Receipt-begin operations return the date, time, type text and cashier name
				// without reading the product.
				return string.Format("{0} {1} {2} {3}", Time.ToString("yyyy.MM.dd"), Time.ToString("HH:mm:ss"), tmpBufstr, UserName);
			}
			string tmpString = string.Empty;
			if( OperationType.In(PosOperationType.Ixsario_AppendPosition, PosOperationType.Ixsario_DeletePosition, PosOperationType.Ixsario_ProductCountIncrease, PosOperationType.Ixsario_ProductCountDecrease) ) {
				// Position and quantity changes read Product with no null check, so these types
				// need Product to be set; the same holds for added or rejected notes in the Axiom
				// formatter.
				tmpString +=  string.Format("{0} {1}", Product.ProductName, Product.ProductCode);
			} else if( !string.IsNullOrEmpty(tmpBufstr) ) {
				if( OperationType.In(PosOperationType.Ixsario_UsingLoyaltyCard, PosOperationType.Ixsario_DeductionLoyaltyBonuses, PosOperationType.Ixsario_AccrualLoyaltyBonuses, PosOperationType.Ixsario_RefundLoyaltyBonuses, PosOperationType.Ixsario_CancelPresentationLoyaltyCard, PosOperationType.Ixsario_CouponPayment, PosOperationType.Ixsario_CouponError, PosOperationType.Ixsario_CancelCouponPayment, PosOperationType.Ixsario_ScanCheckableCouponBarcode) ) {
					// Loyalty and coupon types always add a space and the description, even when
					// the description is empty.
					tmpString += string.Format("{0} {1}", tmpBufstr, Description);
				} else {
					// Other types show the type text, plus the description in brackets only when
					// one exists; with no type text they show nothing.
					tmpString += string.Format("{0}", tmpBufstr);
					if( !string.IsNullOrEmpty(Description) ) {
						tmpString += string.Format(" ({0})", Description);
					}
				}
			}
			return tmpString;
		}

		//------------------------------------------------------------------------
		string GetAxiomOSDText() {
			string tmpString = string.Empty;
			string tmpBufstr = OperationType.ToUserString();

			if( OperationType.In(PosOperationType.Axiom_ReportStart) ) {
				return string.Format("{0} {1} {2}", Time.ToString("yyyy.MM.dd"), Time.ToString("HH:mm:ss"), UserName);
			}

			string tmpBufstr2 = string.Empty;
			// ProductCode is never null because of its setter, so only Product needs a null check;
			// lower-casing makes the code match case-insensitive.
			if( Product != null && Product.ProductCode.ToLowerInvariant() == "rur" ) {
				tmpBufstr2 = Properties.Resources.PosOperation_AxiomOSDCurrency;
			}

			if( OperationType.In(PosOperationType.Axiom_NoteAdded, PosOperationType.Axiom_NoteRejected) ) {
				tmpString += string.Format("{0} {1}", Product.ProductName, Product.ProductCode);
			} else if( OperationType.In(PosOperationType.Axiom_ReportAmount) ) {
				// The currency text stays empty unless the product code matched above, which
				// leaves a trailing space; types not listed here return an empty string.
				tmpString += string.Format("{0} {1}", tmpBufstr, tmpBufstr2);
			}

			return tmpString;
		}
	}
}
