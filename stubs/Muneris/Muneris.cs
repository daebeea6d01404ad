// Stand-in for the Muneris ad, billing and analytics SDK, not the SDK itself: no store, no ads, no
// network. Goods come from catalog.json beside it; purchases answer unpaid, restore finds nothing paid
// and no takeover (ad, video, offer wall) is available, unless a test's own call on Service says
// otherwise. Callbacks are answered at once, on the caller's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Muneris.Messaging;
using Muneris.Takeover;
using Muneris.Virtualgood;
using Muneris.Virtualitem;

namespace Muneris
{
	public interface ICallback
	{
	}

	public class MunerisException : Exception
	{
		public MunerisException (string message) : base (message)
		{
		}
	}

	public class CallbackContext
	{
	}

	/// <summary>
	/// A handler the game sets with Callbacks.set; the service answers through it.
	/// </summary>
	public class CallbackDelegates<T>
	{
		internal readonly T handler;

		protected CallbackDelegates (T handler)
		{
			this.handler = handler;
		}
	}

	public class Command
	{
		readonly Action run;

		internal Command (Action run)
		{
			this.run = run;
		}

		public void execute ()
		{
			run ();
		}
	}

	/// <summary>
	/// set keeps one handler of each kind, the last one set; add keeps callback objects.
	/// </summary>
	public static class Callbacks
	{
		static readonly Dictionary<Type, object> handlers = new Dictionary<Type, object> ();
		internal static readonly List<ICallback> added = new List<ICallback> ();

		public static void set (object delegates)
		{
			handlers [delegates.GetType ()] = delegates;
		}

		public static void add (ICallback[] callbacks)
		{
			added.AddRange (callbacks);
		}

		internal static T Get<T> () where T : class
		{
			return handlers.TryGetValue (typeof(T), out object handler) ? (T)handler : null;
		}

		internal static void Clear ()
		{
			handlers.Clear ();
			added.Clear ();
		}
	}

	/// <summary>
	/// The service's side, for tests only: the game never calls it.
	/// </summary>
	public static class Service
	{
		/// <summary>
		/// When set, purchases are paid; by default every purchase answers unpaid.
		/// </summary>
		public static bool PaysPurchases;
		public static readonly List<string> Reports = new List<string> ();
		internal static readonly List<VirtualGood> Paid = new List<VirtualGood> ();
		internal static readonly Dictionary<string, int> Available = new Dictionary<string, int> ();
		static List<VirtualGood> catalog;

		internal static List<VirtualGood> Catalog
		{
			get {
				if (catalog == null)
					catalog = JsonNode.Parse (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Muneris", "catalog.json")))
						.AsArray ().Select (good => new VirtualGood (good)).ToList ();
				return catalog;
			}
		}

		public static void SetAvailableCount (string takeoverEvent, int count)
		{
			Available [takeoverEvent] = count;
		}

		/// <summary>
		/// The service pushes a bundle of one catalog item to the game's registered handler.
		/// </summary>
		public static void PushVirtualItemBundle (string virtualItemId, int quantity)
		{
			VirtualItem item = Catalog.SelectMany (g => g.getVirtualItemBundle ().getVirtualItemAndQuantities ())
				.Select (q => q.getVirtualItem ()).First (i => i.getVirtualItemId () == virtualItemId);
			VirtualItemBundle bundle = new VirtualItemBundle (new List<VirtualItemAndQuantity> { new VirtualItemAndQuantity (item, quantity) });
			IReceiveVirtualItemBundleMessageCallbackDelegates receiver = Callbacks.Get<IReceiveVirtualItemBundleMessageCallbackDelegates> ();
			if (receiver != null)
				receiver.handler (new VirtualItemBundleMessage (bundle));
		}

		public static void Reset ()
		{
			PaysPurchases = false;
			Reports.Clear ();
			Paid.Clear ();
			Available.Clear ();
			Callbacks.Clear ();
		}
	}
}

namespace Muneris.Appevent
{
	public static class AppEvents
	{
		/// <summary>
		/// Executing records the event, then runs each registered takeover callback through it:
		/// start, then load, show and dismiss where a takeover is available or fail where not, then end.
		/// </summary>
		public static Command report (string eventName)
		{
			return new Command (delegate {
				Service.Reports.Add (eventName);
				foreach (ITakeoverCallback callback in Callbacks.added.OfType<ITakeoverCallback> ().ToList ()) {
					TakeoverEvent takeoverEvent = new TakeoverEvent (eventName);
					callback.onStartTakeoverRequest (takeoverEvent);
					if (Takeovers.checkAvailability (eventName).getAvailableCount () > 0) {
						TakeoverResponse response = new TakeoverResponse ();
						callback.onLoadTakeover (takeoverEvent, response);
						if (response.shown)
							callback.onDismissTakeover (takeoverEvent);
					} else {
						callback.onFailTakeover (takeoverEvent, new MunerisException ("no takeover available for " + eventName));
					}
					callback.onEndTakeoverRequest (takeoverEvent);
				}
			});
		}
	}
}

namespace Muneris.Takeover
{
	public interface ITakeoverCallback : ICallback
	{
		void onStartTakeoverRequest (TakeoverEvent takeoverEvent);
		void onLoadTakeover (TakeoverEvent takeoverEvent, TakeoverResponse takeoverResponse);
		void onDismissTakeover (TakeoverEvent takeoverEvent);
		void onFailTakeover (TakeoverEvent takeoverEvent, MunerisException exception);
		void onEndTakeoverRequest (TakeoverEvent takeoverEvent);
	}

	public static class Takeovers
	{
		public static TakeoverAvailability checkAvailability (string takeoverEvent)
		{
			return new TakeoverAvailability (Service.Available.TryGetValue (takeoverEvent, out int count) ? count : 0);
		}
	}

	public class TakeoverAvailability
	{
		readonly int count;

		internal TakeoverAvailability (int count)
		{
			this.count = count;
		}

		public int getAvailableCount ()
		{
			return count;
		}

		public bool isPrecise ()
		{
			return true;
		}
	}

	public class TakeoverEvent
	{
		readonly string eventName;

		internal TakeoverEvent (string eventName)
		{
			this.eventName = eventName;
		}

		public string getEvent ()
		{
			return eventName;
		}

		public void useRootViewOrActivity ()
		{
		}
	}

	public class TakeoverResponse
	{
		internal bool shown;

		public void showBuiltInView ()
		{
			shown = true;
		}
	}
}

namespace Muneris.Bannerad
{
	public interface IBannerAdCallback : ICallback
	{
		void onInitBannerAd (BannerAdEvent bannerAdEvent);
		void onLoadBannerAd (BannerAdEvent bannerAdEvent, BannerAdResponse bannerAdResponse);
		void onDismissBannerAd (BannerAdEvent bannerAdEvent);
		void onFailBannerAd (BannerAdEvent bannerAdEvent, MunerisException exception);
	}

	public enum BannerAdSize
	{
		Size320x50,
	}

	public class BannerAdEvent
	{
		public void setBannerAdSize (BannerAdSize size)
		{
		}
	}

	public class BannerAdResponse
	{
		public BannerAdView getBannerAdView ()
		{
			return new BannerAdView ();
		}
	}

	public class BannerAdView
	{
		public void setPosition (int x, int y)
		{
		}

		public void show ()
		{
		}
	}
}

namespace Muneris.Remoteconfig
{
	// The game imports this namespace and calls nothing in it; a namespace exists only with a type.
	internal static class RemoteConfigs
	{
	}
}
