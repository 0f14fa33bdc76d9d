using System;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// The function keys of the panel. The link runs a key's pressed and released commands
    /// itself; a command for the panel is an event: "$10000 n" when key n is pressed, "$11000 n"
    /// when it is released (as the service program configures its keys) and "$12000 [side] n" to
    /// bring the stage to its stored position n (side L, R or S for both).
    /// </summary>
    internal class InternalFunctionKeys : InternalUnit, FunctionKeys
    {
        private const int KeyPressedEvent = 10000;
        private const int KeyReleasedEvent = 11000;
        private const int SavedStagePosEvent = 12000;

        private InternalFixList<FunctionKey> _keys = new InternalFixList<FunctionKey>();
        private StageSavedPos _savedStagePos;

        internal InternalFunctionKeys(Connection connection)
            : base(connection)
        {
            InternalType.Exposed = TypeId.IdFunctionKeys;
            name = "";
            motorization = detectMotorization(name);
            for (int i = 0; i < connection.NumButtons(); i++)
                _keys.Items.Add(new InternalFunctionKey(this, connection, i));

            connection.EventReceiver.Dispatcher.Add(KeyPressedEvent, EventReceived);
            connection.EventReceiver.Dispatcher.Add(KeyReleasedEvent, EventReceived);
            connection.EventReceiver.Dispatcher.Add(SavedStagePosEvent, EventReceived);
        }

        private void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, "FunctionKeys", cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length == 0)
                return;
            if (cmd == SavedStagePosEvent)
            {
                if (_savedStagePos != null)
                    _savedStagePos(this, token);
                return;
            }
            int index = int.Parse(token[0]);
            if (index >= 0 && index < _keys.Count)
                ((InternalFunctionKey)_keys[index]).OnChanged(cmd == KeyPressedEvent ? 1 : 0);
        }

        public bool HasFunctionKeys
        {
            get { return _keys.Count > 0; }
        }

        public FixList<FunctionKey> Keys
        {
            get { return _keys; }
        }

        public void SubscribeSavedStagePos(StageSavedPos handler)
        {
            _savedStagePos += handler;
        }

        public void Flush()
        {
            connection.FlushButtonConfig();
        }
    }

    /// <summary>
    /// A key reports 1 when it is pressed and 0 when it is released.
    /// </summary>
    internal class InternalFunctionKey : FunctionKey
    {
        private Unit _owner;
        private InternalFunctionKeyConfig _config;
        private FunctionKeyChanged _changed;

        internal InternalFunctionKey(Unit owner, Connection connection, int index)
        {
            _owner = owner;
            _config = new InternalFunctionKeyConfig(connection, index);
        }

        internal void OnChanged(int value)
        {
            if (_changed != null)
                _changed(_owner, this, value);
        }

        public FunctionKeyConfig Config
        {
            get { return _config; }
        }

        public void Subscribe(FunctionKeyChanged handler)
        {
            _changed += handler;
        }
    }

    /// <summary>
    /// The configuration of a key as the link keeps it.
    /// </summary>
    internal class InternalFunctionKeyConfig : FunctionKeyConfig
    {
        private Connection connection;
        private int index;

        internal InternalFunctionKeyConfig(Connection connection, int index)
        {
            this.connection = connection;
            this.index = index;
        }

        public string Name
        {
            get { return connection.GetButtonConfigName(index); }
            set { connection.ConfigureButtonName(index, value); }
        }

        public string Description
        {
            get { return connection.GetButtonConfigDescription(index); }
            set { connection.ConfigureButtonDescription(index, value); }
        }

        public string ExternalKey
        {
            get { return connection.GetButtonConfigExternalKey(index); }
            set { connection.ConfigureButtonExternalKey(index, value); }
        }

        public string PressedCommand
        {
            get { return connection.GetButtonConfigPressed(index); }
            set { connection.ConfigureButton(index, value, connection.GetButtonConfigReleased(index)); }
        }

        public string ReleasedCommand
        {
            get { return connection.GetButtonConfigReleased(index); }
            set { connection.ConfigureButton(index, connection.GetButtonConfigPressed(index), value); }
        }
    }
}
