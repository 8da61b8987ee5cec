/*
 * Connects managed delegates to the events of a native COM source through its connection point.
 * Each add_ call finds the connection point on first use from the weakly held source, creates a
 * new sink helper, and advises it. It stores the returned cookie and the one delegate on that
 * helper, then keeps the helper in a list. Native callbacks reach the helper's interface methods,
 * which forward to the delegate if it is set. Each remove_ call unadvises the first helper whose
 * delegate of that kind equals the argument, and it releases the connection point once that helper
 * was the last one. All add and remove methods lock on the provider instance.
 */
namespace Interop.DaltaTra
{
	using System.Runtime.InteropServices;
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.InteropServices.ComTypes;
	using System.Threading;
	
	/// <summary>
	/// With ClassInterfaceType.None, COM clients see this sink only through the implemented
	/// _IEMRegSysEvents interface. FHidden keeps the type out of view in the type library.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IEMRegSysEvents_SinkHelper : _IEMRegSysEvents
	{
		/// <summary>
		/// The provider sets only one of these six delegates on each helper it creates, so the
		/// callbacks for the other five events find null and do nothing.
		/// </summary>
		public _IEMRegSysEvents_OnDriverSearchStartEventHandler m_OnDriverSearchStartDelegate;
		public _IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler m_OnDriverSearchDeviceInfoDelegate;
		public _IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler m_OnDriverSearchDeviceProgressDelegate;
		public _IEMRegSysEvents_OnDriverSearchErrorEventHandler m_OnDriverSearchErrorDelegate;
		public _IEMRegSysEvents_OnDriverSearchStopEventHandler m_OnDriverSearchStopDelegate;
		public _IEMRegSysEvents_OnDriverSearchCancelEventHandler m_OnDriverSearchCancelDelegate;
		/// <summary>
		/// Holds the cookie returned by Advise, which remove_ passes back to Unadvise. It stays 0
		/// until the helper is advised.
		/// </summary>
		public int m_dwCookie;

		public void OnDriverSearchStart(int lDeviceCount)
		{
			// When this helper was advised for a different event, this delegate is null and the
			// call returns without effect.
			if (this.m_OnDriverSearchStartDelegate != null)
			{
				this.m_OnDriverSearchStartDelegate(lDeviceCount);
			}
		}

		public void OnDriverSearchDeviceInfo(int lIndex, int lDeviceCount, string bstrDeviceInfoXML)
		{
			if (this.m_OnDriverSearchDeviceInfoDelegate != null)
			{
				this.m_OnDriverSearchDeviceInfoDelegate(lIndex, lDeviceCount, bstrDeviceInfoXML);
			}
		}

		/// <summary>
		/// vbCanceled is passed by ref so the handler can change it and the native component sees
		/// the new value after the call returns.
		/// </summary>
		public void OnDriverSearchDeviceProgress(int lIndex, int lDeviceCount, ref bool vbCanceled)
		{
			// vbCanceled is left as it came in when no progress delegate is set on this helper.
			if (this.m_OnDriverSearchDeviceProgressDelegate != null)
			{
				this.m_OnDriverSearchDeviceProgressDelegate(lIndex, lDeviceCount, ref vbCanceled);
			}
		}

		public void OnDriverSearchError(int lIndex, string bstrDeviceInfoXML)
		{
			if (this.m_OnDriverSearchErrorDelegate != null)
			{
				this.m_OnDriverSearchErrorDelegate(lIndex, bstrDeviceInfoXML);
			}
		}

		public void OnDriverSearchStop(int lErrorCount)
		{
			if (this.m_OnDriverSearchStopDelegate != null)
			{
				this.m_OnDriverSearchStopDelegate(lErrorCount);
			}
		}

		public void OnDriverSearchCancel(out bool bCanceled)
		{
			// An out parameter must be assigned on every path, so false is written before the
			// optional handler call.
			bCanceled = false;
			if (this.m_OnDriverSearchCancelDelegate != null)
			{
				// The handler receives bCanceled as out, so when a handler is attached it
				// assigns the value; with no handler the search is not cancelled.
				this.m_OnDriverSearchCancelDelegate(out bCanceled);
			}
		}

		/// <summary>
		/// Everything starts empty. The provider fills in the cookie and one delegate right after
		/// Advise.
		/// </summary>
		internal _IEMRegSysEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnDriverSearchStartDelegate = null;
			this.m_OnDriverSearchDeviceInfoDelegate = null;
			this.m_OnDriverSearchDeviceProgressDelegate = null;
			this.m_OnDriverSearchErrorDelegate = null;
			this.m_OnDriverSearchStopDelegate = null;
			this.m_OnDriverSearchCancelDelegate = null;
		}
	}

	internal sealed partial class _IEMRegSysEvents_EventProvider : _IEMRegSysEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Held weakly so the provider does not keep the COM source alive. Init reads Target, so
		/// the source must still be reachable when the first handler is added.
		/// </summary>
		private System.WeakReference m_wkConnectionPointContainer;
		/// <summary>
		/// Lists the advised helpers in the order they were added. It is null before the first Init
		/// and again after the last helper is removed.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// A null value here is how add_ methods know they must call Init before advising.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			IConnectionPoint ppCP = null;
			// The interface ID of the outgoing event interface, which is passed by ref to
			// FindConnectionPoint.
			Guid riid = new Guid(new byte[] { 0x2e, 0x11, 0xdf, 0x4a, 0xae, 0x7c, 0xf4, 0x4a, 0xaf, 0xfe, 0xd7, 0x7b, 0x50, 0xf8, 0x87, 0x50 });
			((IConnectionPointContainer) this.m_wkConnectionPointContainer.Target).FindConnectionPoint(ref riid, out ppCP);
			this.m_ConnectionPoint = ppCP;
			// Init runs only while m_ConnectionPoint is null, so it starts a fresh empty list each
			// time a connection is first made.
			this.m_aEventSinkHelpers = new ArrayList();
		}

		public void add_OnDriverSearchStart(_IEMRegSysEvents_OnDriverSearchStartEventHandler value)
		{
			_IEMRegSysEvents_SinkHelper helper;
			int cookie;
			bool lockTaken = false;
			try
			{
				// Passing lockTaken lets the finally block call Exit only when the lock was
				// actually acquired.
				Monitor.Enter(this, ref lockTaken);
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				// A new helper is made for every add, even when the same delegate is added twice.
				// Adding handler A twice gives two helpers with two cookies, and each remove_
				// takes away one of them.
				helper = new _IEMRegSysEvents_SinkHelper();
				cookie = 0;
				// If Advise throws, the helper never reaches the list and the lock is still
				// released by finally.
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// The delegate is set after Advise. A callback that arrives in between sees null
				// and is ignored.
				helper.m_OnDriverSearchStartDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void remove_OnDriverSearchStart(_IEMRegSysEvents_OnDriverSearchStartEventHandler value)
		{
			int count;
			int index;
			_IEMRegSysEvents_SinkHelper helper;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				// A null list means there is nothing advised, so removing a handler that was never
				// added does nothing.
				if (this.m_aEventSinkHelpers != null)
				{
					// The count is read before any RemoveAt. Because the loop ends at the first
					// match, it never indexes past the shrunken list.
					count = this.m_aEventSinkHelpers.Count;
					index = 0;
					if (0 < count)
					{
						while (true)
						{
							helper = (_IEMRegSysEvents_SinkHelper) this.m_aEventSinkHelpers[index];
							// Delegate.Equals compares target and method. A separate lambda with
							// the same body does not match unless it is the same delegate instance
							// or an equal one.
							if ((helper.m_OnDriverSearchStartDelegate != null) && helper.m_OnDriverSearchStartDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								// The count was taken before removal. With one helper, count is 1
								// and the list is now empty, so the connection is torn down. With
								// two helpers, count is 2 and the connection stays.
								if (count <= 1)
								{
									// Drops the runtime wrapper's reference on the connection
									// point. The null assignment then makes the next add_ call
									// Init again.
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									// With the list null, later remove_ calls return at once until
									// an add_ recreates it.
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// This follows the same advise-then-store sequence as add_OnDriverSearchStart, but the new
		/// helper carries only the device-info delegate.
		/// </summary>
		public void add_OnDriverSearchDeviceInfo(_IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler value)
		{
			_IEMRegSysEvents_SinkHelper helper;
			int cookie;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				helper = new _IEMRegSysEvents_SinkHelper();
				cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnDriverSearchDeviceInfoDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void remove_OnDriverSearchDeviceInfo(_IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler value)
		{
			int count;
			int index;
			_IEMRegSysEvents_SinkHelper helper;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_aEventSinkHelpers != null)
				{
					count = this.m_aEventSinkHelpers.Count;
					index = 0;
					if (0 < count)
					{
						while (true)
						{
							helper = (_IEMRegSysEvents_SinkHelper) this.m_aEventSinkHelpers[index];
							// Only the device-info delegate is compared. An equal delegate
							// registered under another event is not matched here.
							if ((helper.m_OnDriverSearchDeviceInfoDelegate != null) && helper.m_OnDriverSearchDeviceInfoDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The delegate added here receives vbCanceled by ref from the helper, so it can change the
		/// flag the native caller sees.
		/// </summary>
		public void add_OnDriverSearchDeviceProgress(_IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler value)
		{
			_IEMRegSysEvents_SinkHelper helper;
			int cookie;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				helper = new _IEMRegSysEvents_SinkHelper();
				cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnDriverSearchDeviceProgressDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void remove_OnDriverSearchDeviceProgress(_IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler value)
		{
			int count;
			int index;
			_IEMRegSysEvents_SinkHelper helper;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_aEventSinkHelpers != null)
				{
					count = this.m_aEventSinkHelpers.Count;
					index = 0;
					if (0 < count)
					{
						while (true)
						{
							helper = (_IEMRegSysEvents_SinkHelper) this.m_aEventSinkHelpers[index];
							// Only helpers whose progress delegate equals value match, and only
							// the first of several duplicates is removed per call.
							if ((helper.m_OnDriverSearchDeviceProgressDelegate != null) && helper.m_OnDriverSearchDeviceProgressDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The error handler receives an index and an XML string exactly as the helper gets them
		/// from the native call.
		/// </summary>
		public void add_OnDriverSearchError(_IEMRegSysEvents_OnDriverSearchErrorEventHandler value)
		{
			_IEMRegSysEvents_SinkHelper helper;
			int cookie;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				helper = new _IEMRegSysEvents_SinkHelper();
				cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnDriverSearchErrorDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void remove_OnDriverSearchError(_IEMRegSysEvents_OnDriverSearchErrorEventHandler value)
		{
			int count;
			int index;
			_IEMRegSysEvents_SinkHelper helper;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_aEventSinkHelpers != null)
				{
					count = this.m_aEventSinkHelpers.Count;
					index = 0;
					if (0 < count)
					{
						while (true)
						{
							helper = (_IEMRegSysEvents_SinkHelper) this.m_aEventSinkHelpers[index];
							// A match is removed from the list before Unadvise. If Unadvise
							// throws, the helper is already gone from the list while the lock is
							// still released.
							if ((helper.m_OnDriverSearchErrorDelegate != null) && helper.m_OnDriverSearchErrorDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The stop handler is reached through its own helper and its own cookie, separate from any
		/// other event's registration.
		/// </summary>
		public void add_OnDriverSearchStop(_IEMRegSysEvents_OnDriverSearchStopEventHandler value)
		{
			_IEMRegSysEvents_SinkHelper helper;
			int cookie;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				helper = new _IEMRegSysEvents_SinkHelper();
				cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnDriverSearchStopDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void remove_OnDriverSearchStop(_IEMRegSysEvents_OnDriverSearchStopEventHandler value)
		{
			int count;
			int index;
			_IEMRegSysEvents_SinkHelper helper;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_aEventSinkHelpers != null)
				{
					count = this.m_aEventSinkHelpers.Count;
					index = 0;
					if (0 < count)
					{
						while (true)
						{
							helper = (_IEMRegSysEvents_SinkHelper) this.m_aEventSinkHelpers[index];
							if ((helper.m_OnDriverSearchStopDelegate != null) && helper.m_OnDriverSearchStopDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count <= 1)
								{
									// This runs only when the stop helper being removed was the
									// last helper of any kind, because the count covers every
									// event.
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Each cancel handler gets its own helper. The helper's OnDriverSearchCancel reports false
		/// when no handler is set on it.
		/// </summary>
		public void add_OnDriverSearchCancel(_IEMRegSysEvents_OnDriverSearchCancelEventHandler value)
		{
			_IEMRegSysEvents_SinkHelper helper;
			int cookie;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				helper = new _IEMRegSysEvents_SinkHelper();
				cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnDriverSearchCancelDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void remove_OnDriverSearchCancel(_IEMRegSysEvents_OnDriverSearchCancelEventHandler value)
		{
			int count;
			int index;
			_IEMRegSysEvents_SinkHelper helper;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				if (this.m_aEventSinkHelpers != null)
				{
					count = this.m_aEventSinkHelpers.Count;
					index = 0;
					if (0 < count)
					{
						while (true)
						{
							helper = (_IEMRegSysEvents_SinkHelper) this.m_aEventSinkHelpers[index];
							// As in the other remove methods, the search starts at index 0, so the
							// earliest-added equal cancel handler is removed first.
							if ((helper.m_OnDriverSearchCancelDelegate != null) && helper.m_OnDriverSearchCancelDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The cast runs here, so a source that does not implement IConnectionPointContainer throws
		/// InvalidCastException at construction. No connection point is looked up until the first
		/// add.
		/// </summary>
		public _IEMRegSysEvents_EventProvider(object objSource)
		{
		    this.m_wkConnectionPointContainer = new WeakReference(
		        (IConnectionPointContainer) objSource, false);
		}

		public void Dispose()
		{
			// Looks up a non-public instance method named Finalize through reflection and invokes
			// it on this instance.
			typeof(_IEMRegSysEvents_EventProvider)
				.GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(this, null);
			// Finalization is suppressed after that call, so the garbage collector does not run
			// the finalizer a second time.
			System.GC.SuppressFinalize(this);
		}
	}
}
