/*
 * Keeps one product's name, price text, product type, ID, bought flag and receipt in
 * Unity-serializable fields. Read-only properties expose these fields, and only the bought flag
 * and the receipt can change after construction.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace DRATEREX.IAP.Base
{
	[System.Serializable]
	public class IAPVendorData 
	{
		[SerializeField] private string _itemName;
		[SerializeField] private string _itemPrice;
		[SerializeField] private ProductType _typeOfProduct;
		[SerializeField] private string _id;
		/// <summary>
		/// Neither constructor sets this or _receipt, so an item starts not bought with a null
		/// receipt.
		/// </summary>
		[SerializeField] private bool _isBought;
		[SerializeField] private string _receipt;
		
		public IAPVendorData(string itemName, string itemPrice, ProductType productType, string id)
		{
			_itemName = itemName;
			_itemPrice = itemPrice;	
			_typeOfProduct = productType;
			_id = id;
		}

		/// <summary>
		/// The integer is cast straight to ProductType.
		/// </summary>
		public IAPVendorData(string itemName, string itemPrice, int productTypeId, string id)
		{
			_itemName = itemName;
			_itemPrice = itemPrice;	
			_typeOfProduct = (ProductType)productTypeId;
			_id = id;
		}

		public string ItemName
		{
			get
			{
				return _itemName;
			}
		}

		public string ItemPrice
		{
			get
			{
				return _itemPrice;
			}
		}

		public ProductType TypeOfProduct
		{
			get
			{
				return _typeOfProduct;
			}
		}

		public string ID
		{
			get
			{
				return _id;
			}
		}

		public bool IsBought
		{
			get
			{
				return _isBought;
			}
		}
		
		public string Receipt
		{
			get
			{
				return _receipt;
			}
		}

		/// <summary>
		/// Only NonConsumable and Subscription items keep a bought flag. For a Consumable,
		/// SetItemBought(true) is ignored and IsBought stays false.
		/// </summary>
		public void SetItemBought(bool bought)
		{
			if (_typeOfProduct == ProductType.NonConsumable || _typeOfProduct == ProductType.Subscription)
			{
				_isBought = bought;
			}
		}

		public void SetReceipt(string receipt)
		{
			_receipt = receipt;
		}
	}
}
