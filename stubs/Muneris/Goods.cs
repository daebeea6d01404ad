// Stand-in for the Muneris SDK's virtual goods, items and messages (see Muneris.cs): goods are read
// from catalog.json; a purchase answers unpaid unless a test has set Service.PaysPurchases.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Muneris.Virtualitem
{
	public enum VirtualItemType
	{
		PREMIUM_CURRENCY,
		CONSUMABLE,
		NON_CONSUMABLE,
	}

	public class VirtualItem
	{
		readonly string id;
		readonly VirtualItemType type;

		internal VirtualItem (string id, VirtualItemType type)
		{
			this.id = id;
			this.type = type;
		}

		public string getVirtualItemId ()
		{
			return id;
		}

		public VirtualItemType getType ()
		{
			return type;
		}
	}

	public class VirtualItemAndQuantity
	{
		readonly VirtualItem item;
		readonly int quantity;

		internal VirtualItemAndQuantity (VirtualItem item, int quantity)
		{
			this.item = item;
			this.quantity = quantity;
		}

		public VirtualItem getVirtualItem ()
		{
			return item;
		}

		public int getQuantity ()
		{
			return quantity;
		}
	}

	public class VirtualItemBundle
	{
		readonly List<VirtualItemAndQuantity> items;

		internal VirtualItemBundle (List<VirtualItemAndQuantity> items)
		{
			this.items = items;
		}

		public List<VirtualItemAndQuantity> getVirtualItemAndQuantities ()
		{
			return items;
		}
	}

	public class IFindVirtualItemsCallbackDelegates : CallbackDelegates<Action<List<VirtualItem>, CallbackContext, MunerisException>>
	{
		public IFindVirtualItemsCallbackDelegates (Action<List<VirtualItem>, CallbackContext, MunerisException> handler) : base (handler)
		{
		}
	}

	public class FindVirtualItemsCommand
	{
		public Command setCallback (IFindVirtualItemsCallbackDelegates callback)
		{
			return new Command (() => callback.handler (Service.Catalog.SelectMany (g => g.getVirtualItemBundle ().getVirtualItemAndQuantities ())
				.Select (q => q.getVirtualItem ()).GroupBy (i => i.getVirtualItemId ()).Select (i => i.First ()).ToList (), new CallbackContext (), null));
		}
	}

	public static class VirtualItems
	{
		public static FindVirtualItemsCommand find ()
		{
			return new FindVirtualItemsCommand ();
		}
	}
}

namespace Muneris.Virtualgood
{
	using Muneris.Virtualitem;

	public class PriceAndCurrency
	{
		readonly string price;

		internal PriceAndCurrency (string price)
		{
			this.price = price;
		}

		public string getPrice ()
		{
			return price;
		}
	}

	public class AppStoreLocalizedData
	{
		readonly PriceAndCurrency priceAndCurrency;

		internal AppStoreLocalizedData (string price)
		{
			priceAndCurrency = new PriceAndCurrency (price);
		}

		public PriceAndCurrency getPriceAndCurrency ()
		{
			return priceAndCurrency;
		}
	}

	public class VirtualGood
	{
		readonly string id;
		readonly VirtualItemBundle bundle;
		readonly AppStoreLocalizedData localizedData;

		internal VirtualGood (JsonNode good)
		{
			id = (string)good ["id"];
			localizedData = new AppStoreLocalizedData ((string)good ["price"]);
			bundle = new VirtualItemBundle (good ["items"].AsArray ().Select (item => new VirtualItemAndQuantity (
				new VirtualItem ((string)item ["id"], Enum.Parse<VirtualItemType> ((string)item ["type"])), (int)item ["quantity"])).ToList ());
		}

		public string getVirtualGoodId ()
		{
			return id;
		}

		public VirtualItemBundle getVirtualItemBundle ()
		{
			return bundle;
		}

		public AppStoreLocalizedData getAppStoreLocalizedData ()
		{
			return localizedData;
		}

		/// <summary>
		/// Answers the purchase handler last set: unpaid, with an exception, unless a test made it pay.
		/// </summary>
		public Command purchase ()
		{
			return new Command (delegate {
				IPurchaseVirtualGoodCallbackDelegates callback = Callbacks.Get<IPurchaseVirtualGoodCallbackDelegates> ();
				if (Service.PaysPurchases)
					Service.Paid.Add (this);
				if (callback != null)
					callback.handler (this, new CallbackContext (), Service.PaysPurchases ? null : new MunerisException ("purchase not paid: " + id));
			});
		}
	}

	public class IFindVirtualGoodsCallbackDelegates : CallbackDelegates<Action<List<VirtualGood>, CallbackContext, MunerisException>>
	{
		public IFindVirtualGoodsCallbackDelegates (Action<List<VirtualGood>, CallbackContext, MunerisException> handler) : base (handler)
		{
		}
	}

	public class IPurchaseVirtualGoodCallbackDelegates : CallbackDelegates<Action<VirtualGood, CallbackContext, MunerisException>>
	{
		public IPurchaseVirtualGoodCallbackDelegates (Action<VirtualGood, CallbackContext, MunerisException> handler) : base (handler)
		{
		}
	}

	public class IRestoreVirtualGoodsCallbackDelegates : CallbackDelegates<Action<List<VirtualGood>, CallbackContext, MunerisException>>
	{
		public IRestoreVirtualGoodsCallbackDelegates (Action<List<VirtualGood>, CallbackContext, MunerisException> handler) : base (handler)
		{
		}
	}

	public class FindVirtualGoodsCommand
	{
		public Command setCallback (IFindVirtualGoodsCallbackDelegates callback)
		{
			return new Command (() => callback.handler (new List<VirtualGood> (Service.Catalog), new CallbackContext (), null));
		}
	}

	public static class VirtualGoods
	{
		public static FindVirtualGoodsCommand find ()
		{
			return new FindVirtualGoodsCommand ();
		}

		/// <summary>
		/// Answers the restore handler with the goods paid so far.
		/// </summary>
		public static Command restore ()
		{
			return new Command (delegate {
				IRestoreVirtualGoodsCallbackDelegates callback = Callbacks.Get<IRestoreVirtualGoodsCallbackDelegates> ();
				if (callback != null)
					callback.handler (new List<VirtualGood> (Service.Paid), new CallbackContext (), null);
			});
		}
	}
}

namespace Muneris.Messaging
{
	using Muneris.Virtualitem;

	public class VirtualItemBundleMessage
	{
		readonly VirtualItemBundle bundle;

		internal VirtualItemBundleMessage (VirtualItemBundle bundle)
		{
			this.bundle = bundle;
		}

		public VirtualItemBundle getVirtualItemBundle ()
		{
			return bundle;
		}

		public Command sendAcknowledgment ()
		{
			return new Command (delegate {
				ISendVirtualItemBundleAcknowledgmentCallbackDelegates callback = Callbacks.Get<ISendVirtualItemBundleAcknowledgmentCallbackDelegates> ();
				if (callback != null)
					callback.handler (new VirtualItemBundleAcknowledgment (this), null, new CallbackContext (), null);
			});
		}
	}

	public class VirtualItemBundleAcknowledgment
	{
		readonly VirtualItemBundleMessage message;

		internal VirtualItemBundleAcknowledgment (VirtualItemBundleMessage message)
		{
			this.message = message;
		}

		public VirtualItemBundleMessage getMessage ()
		{
			return message;
		}
	}

	public class IReceiveVirtualItemBundleMessageCallbackDelegates : CallbackDelegates<Action<VirtualItemBundleMessage>>
	{
		public IReceiveVirtualItemBundleMessageCallbackDelegates (Action<VirtualItemBundleMessage> handler) : base (handler)
		{
		}
	}

	public class ISendVirtualItemBundleAcknowledgmentCallbackDelegates : CallbackDelegates<Action<VirtualItemBundleAcknowledgment, VirtualItemBundleAcknowledgment, CallbackContext, MunerisException>>
	{
		public ISendVirtualItemBundleAcknowledgmentCallbackDelegates (Action<VirtualItemBundleAcknowledgment, VirtualItemBundleAcknowledgment, CallbackContext, MunerisException> handler) : base (handler)
		{
		}
	}
}
