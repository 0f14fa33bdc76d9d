/*
 * Serves as the base for a microscope's root unit, which owns the connection and closes it on
 * disposal. Probe asks node 70 and then node 20 for master information and builds the matching
 * root unit for the first one that answers. If neither answers, it returns null.
 */
using System;

namespace VelmeTro.Embedded {
	internal class InternalRootUnit : InternalUnit, RootUnit {
		private volatile bool _disposed;

		protected internal DisposeDelegate OnDispose;

		internal InternalRootUnit(Connection connection, DisposeDelegate callback)
			: base(connection) {
			OnDispose = callback;
		}

		/// <summary>
		/// Runs only once. It closes the connection before base cleanup and calls the callback
		/// after it, and only on explicit disposal.
		/// </summary>
		protected override void Dispose(bool explicitDispose) {
			if (_disposed) {
				return;
			}

			_disposed = true;

			if (explicitDispose && connection != null) {
				connection.Close();
			}

			base.Dispose(explicitDispose);

			if (explicitDispose && OnDispose != null) {
				OnDispose();
			}
		}

		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		internal delegate void DisposeDelegate();

		internal static RootUnit Probe(Connection connection, DisposeDelegate OnDispose) {
			int[] nodes = new int[] { 70, 20 };
			foreach (int id in nodes) {
				try {
					// For node 70 this sends "70002", and for node 20 it sends "20002".
					String sp = id.ToString() + "002";
					String[] answer = connection.SendReceive(sp);

					if (answer.Length >= 2) {
						connection.FirmwareVersionMaster = answer[1];
					}

					// MasterId is set before the stand-type query and the constructors run,
					// because they talk to this node.
					connection.MasterId = id;

					if (id == 70) {
						StandType standType = InternalUnit.GetMicroscopeStandType(connection);
						if (standType == StandType.Dali4000 || standType == StandType.Pathology) {
							return new InternalDaliLED4000Stand(id, connection, OnDispose);
						} else {
							return new CompoundMicroscope(id, connection, OnDispose);
						}
					} else if (id == 20) {
						return new InternalJanusMicroscope(id, connection, OnDispose);
					}
				} catch (CommunicationException e) {
					LogFile.Instance.WriteLine(e, "ignored CommunicationException");
				}
			}

			return null;
		}
	}
}
