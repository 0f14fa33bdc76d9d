/*
 * Routes incoming event strings to handlers registered by numeric command code. Callers attach
 * handlers with Add, and Dispatch reads a five-digit code from the front of each string (after an
 * optional leading '$') and fires every handler stored under that code with the rest of the
 * string. A single lock on the dictionary serialises registration and firing. After Dispose, both
 * Add and Dispatch do nothing.
 */
using System;
using System.Collections.Generic;


namespace VelmeTro.Embedded {
	internal class EventDispatcher : IDisposable {
		internal delegate void Delegate(int cmdcode, string parms);

		private Dictionary<int, DelegateContainer> delegates;
		private volatile bool _disposed;

		internal EventDispatcher() {
			delegates = new Dictionary<int, DelegateContainer>();
		}

		#region IDisposable Members

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(Boolean b) {
			_disposed = true;
		}

		#endregion

		/// <summary>
		/// Several handlers for one code are chained into one container, so all of them fire
		/// together.
		/// </summary>
		internal void Add(int cmd, Delegate delg) {
			if (_disposed) {
				return;
			}

			lock (delegates) {
				DelegateContainer container;
				if (!delegates.TryGetValue(cmd, out container)) {
					container = new DelegateContainer();
					delegates.Add(cmd, container);
				}

				container.OnEvent += delg;
			}
		}

		/// <summary>
		/// For example, "$00042 on" gives code 42 with parameters " on", and "00042on" gives code
		/// 42 with "on". Strings that are too short or have a non-numeric code are dropped.
		/// </summary>
		internal void Dispatch(String sevent) {
			if (_disposed) {
				return;
			}

			if (sevent.Length == 0)
				return;

			// determine int event
			int nCmd = -1;
			String params_s = "";

			try {
				if ((sevent[0] == '$') && (sevent.Length >= 6)) {
					if (!Tools.IsNumber(sevent.Substring(1, 5))) {
						return;
					}
					nCmd = int.Parse(sevent.Substring(1, 5));
					params_s = sevent.Substring(6);
				} else if ((sevent.Length >= 5)) {
					if (!Tools.IsNumber(sevent.Substring(0, 5))) {
						return;
					}
					nCmd = int.Parse(sevent.Substring(0, 5));
					params_s = sevent.Substring(5);
				}
			} catch (Exception ex) {
				LogFile.Instance.WriteLine(ex, "ignored Exception");
			}

			if (nCmd >= 0) {
				// Handlers run while this lock is held, so an Add from another thread waits until
				// they all return.
				lock (delegates) {
					DelegateContainer container;
					if (delegates.TryGetValue(nCmd, out container)) {
						container.Fire(nCmd, params_s);
					}
				}
			}
		}

		private class DelegateContainer {
			private Delegate ac;

			internal DelegateContainer() {
			}

			internal event Delegate OnEvent {
				add {
					ac += value;
				}

				remove {
					ac -= value;
				}
			}

			internal void Fire(int cmdcode, string parms) {
				MicLink.LogMicLink("Fire: on cmd: " + cmdcode);
				ac(cmdcode, parms);
			}
		}
	}
}
