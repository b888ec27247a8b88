/*
 * Holds the name, code, count and amount of a product linked to a cash-register operation. The
 * name and code setters turn null into an empty string, and the copy constructor behind Clone
 * copies all four values into a new object.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Информация о продукте
	/// </summary>
	[Serializable]
	public class PosOperationProduct : ICloneable
	{
		/// <summary>
		/// Наименование продукта
		/// </summary>
		public string ProductName {
			get { return _productName; }
			set { _productName = value ?? string.Empty; }
		}
		/// <summary>
		/// Код продукта
		/// </summary>
		public string ProductCode {
			get { return _productCode; }
			set { _productCode = value ?? string.Empty; }
		}
		/// <summary>
		/// Количество продукта, единиц
		/// </summary>
		public decimal ProductCount { get; set; }
		/// <summary>
		/// Стоимость продукта, деньги
		/// </summary>
		public decimal ProductAmount { get; set; }

		string _productName = string.Empty;
		string _productCode = string.Empty;
		#region Constructors

		public PosOperationProduct()
		{
		}

		public PosOperationProduct(PosOperationProduct product)
		{
			if( product == null ) {
				throw new ArgumentNullException();
			}

			// Copying goes through the setters, so the copy's name and code are never null either.
			ProductName = product.ProductName;
			ProductCode = product.ProductCode;
			ProductCount = product.ProductCount;
			ProductAmount = product.ProductAmount;
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new PosOperationProduct(this);
		}

		#endregion
	}
}
