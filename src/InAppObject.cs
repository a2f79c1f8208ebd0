/*
 * One purchasable item: its config ids, consumable flag, store product data and purchase
 * validation data. The fluent setters return this. Engines fill in product and ValidationData.
 */
using System;
using System.Collections.Generic;

public class InAppObject
{
	public string id;
	public IAPItem IapItem;
	/// <summary>
	/// Starts with an empty product, so getPrice and ToString work before store data arrives;
	/// InAppAndroid replaces it when a store product matches.
	/// </summary>
	public InAppProduct product = new InAppProduct();

	public Dictionary<string, string> ValidationData = new Dictionary<string, string>();

	public string androidId;
	public bool isConsumable;
	public string iosId;

	public InAppObject()
	{
	}

	public InAppObject setId(IAPItem iapItem)
	{
		IapItem = iapItem;
		// The id is the text of the IAPItem's ToString.
		id = iapItem.ToString();
		return this;
	}

	public InAppObject setId(string value)
	{
		id = value;
		return this;
	}

	public InAppObject setAndroidId(string value)
	{
		androidId = value;
		return this;
	}

	public InAppObject setIosId(string value)
	{
		iosId = value;
		return this;
	}

	public InAppObject setIsConsumable(bool value)
	{
		isConsumable = value;
		return this;
	}

	public InAppObject setDefaultPrice(string value)
	{
		// Sets both formats; call setDefaultPriceIOS afterwards to give iOS a different price.
		product.formattedPrice = value;
		product.formattedPriceIOS = value;
		return this;
	}

	public InAppObject setDefaultPriceIOS(string value)
	{
		product.formattedPriceIOS = value;
		return this;
	}

	/// <summary>
	/// Virtual no-ops; purchases go through InAppLibrary and the engines instead.
	/// </summary>
	public virtual void purchase(Action<InAppObject> callbackSuccess, Action<InAppObject> callbackFail)
	{
	}

	public virtual void restore(Action<InAppObject> callbackSuccess, Action<InAppObject> callbackFail)
	{
	}

	public string getPrice()
	{
		return product.formattedPrice;
	}

	public override string ToString()
	{
		return this.GetType() + " id:" + id + " product:" + product.ToString();
	}
}
