/*
 * Builds the root unit for a LED stand that answers on master node 70. Construction sends node
 * queries over the connection, which fill in the stand's name, its stand type, its connection port
 * and its list of sub-node ids. It then adds a LED sub-unit if node 49 is present and reads the
 * firmware version and serial number. ResetInstance repeats the same sequence on the stored
 * connection. The configuration and decoder members give fixed results or do nothing.
 */
using System;
using System.Collections.Generic;

namespace VelmeTro.Embedded {
	internal class InternalDaliLED4000Stand : InternalRootUnit, iDaliLED4000Stand {
		private string _sFirmwareVersion;

		private StandType standType;
		private int connectionNodeId;

		private int _id;

		private string _sSerialNumber;

		internal InternalDaliLED4000Stand(int id, Connection connection, DisposeDelegate OnDispose)
			: base(connection, OnDispose) {
			InitializeInstance(id, connection);
		}

		/// <summary>
		/// A null connection means the one already held by the base class is used, which is how
		/// ResetInstance re-reads everything.
		/// </summary>
		private void InitializeInstance(int id, Connection connection) {
			_sFirmwareVersion = "";
			standType = StandType.UNDEF;
			connectionNodeId = -1;

			_id = id;

			if (connection == null) {
				connection = this.connection;
			}

			List<int> idList = new List<int>();
			// Besides returning the name, this call fills idList with the node ids that ProbeUnits
			// checks.
			name = connection.SendReceive001(id, idList);

			InternalType.Exposed = HardwareModel.TypeId.DaliLED4000Stand;

			standType = InternalUnit.GetMicroscopeStandType(connection);

			connectionNodeId = InternalDaliLED4000Stand.GetConnectionPortId(connection);

			ProbeUnits(idList);

			ReadMasterData();
		}

		/// <summary>
		/// A communication failure while creating the node-49 unit is swallowed, so the stand is
		/// still built without it.
		/// </summary>
		private void ProbeUnits(List<int> idList) {
			if (idList.IndexOf(49) > -1) {
				try {
					Add(new InternalDaliLED(connection, 49));
				} catch (CommunicationException e) {
					e.Ignore();
				}
			}
		}

		/// <summary>
		/// Firmware comes from the second field of the "70002" reply, or "?" if the reply is
		/// shorter. The serial query depends on whether this is a Pioneer stand, and its third
		/// field is used only when the reply has exactly three fields.
		/// </summary>
		private void ReadMasterData() {
			try {
				// master node information
				string[] answer = connection.SendReceive("70002");
				if (answer.Length >= 2) {
					_sFirmwareVersion = answer[1];
				} else {
					_sFirmwareVersion = "?";
				}

				if (!InternalUnit.IsPioneerStand(connection)) {
					answer = connection.SendReceive("70024 2");
				} else {
					answer = connection.SendReceive("70013 2");
				}

				if (answer.Length == 3) {
					_sSerialNumber = answer[2];
				} else {
					_sSerialNumber = "?";
				}

			} catch (CommunicationException e) {
				e.Ignore();

				_sFirmwareVersion = "?";
			}
		}

		/// <summary>
		/// Returns -1 when the query fails, so IOName then reports "-1".
		/// </summary>
		private static int GetConnectionPortId(Connection conn) {
			try {
				return conn.SendReceiveInt("70058", 1);
			} catch (CommunicationException e) {
				e.Ignore();
			}

			return -1;
		}

		#region iDaliLED4000Stand implementation

		public string FirmwareVersion {
			get {
				return _sFirmwareVersion;
			}
		}

		public string IOName {
			get {
				return connectionNodeId.ToString();
			}
		}

		public int ConnectionPortId {
			get {
				return connectionNodeId;
			}
		}

		public StandType StandType {
			get {
				return standType;
			}
		}

		public string SerialNumber {
			get {
				return _sSerialNumber;
			}
		}

		#endregion

		#region BasicMicroscope implementation

		public bool IsInitialized {
			get {
				if (connection == null) {
					return false;
				}

				return connection.IsConnected();
			}
		}

		public void ResetInstance() {
			InitializeInstance(_id, null);
		}

		public event HardwareModel.ControlChanged ConfigurationModeChanged;
		public bool ConfigurationMode {
			get {
				return false;
			}
		}

		public void DisableDecoder() {
		}

		public void DisableFunkenKeys() {
		}

		public void EnableFunkenKeys() {
		}

		public void EnableDecoder() {
		}

		public void SetDecoder(int id) {
		}

		#endregion

	}

}
