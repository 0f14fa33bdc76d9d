/*
 * Turns the stand's IL/TL lamp switch event into two .NET events, one for the lamp position and
 * one for the keys. A single instance is meant to be passed into each InternalLamp, which hands it
 * on to its switch child, so subscribers attach here by mode. Pioneer stands send one value that
 * is raised on both events; other stands send the lamp and keys as separate tokens.
 */
using System;

namespace VelmeTro.Embedded
{
    internal class InternalLampSwitchEventProvider
    {
        internal event HardwareModel.ControlChanged LampSwitchChanged;
        internal event HardwareModel.ControlChanged LampKeysSwitchChanged;

        internal InternalLampSwitchEventProvider(Connection connection)
        {
            // With a null connection nothing is registered, so neither event is ever raised.
            if(connection != null)
            {
                connection.EventReceiver.Dispatcher.Add((int)NativeLamp.EventCode.IL_TL_LAMP, EventReceived);
            }
        }
    

        /// <summary>
        /// Only LAMP and LAMPKEYS modes attach a handler; any other mode is ignored without error.
        /// </summary>
        public void AttachEventHandler(HardwareModel.ControlChanged handler, HardwareModel.LampSwitchMode lampswitchMode)
        {
            if(lampswitchMode == HardwareModel.LampSwitchMode.LAMP)
            {
                LampSwitchChanged += handler;
            }
            else if(lampswitchMode == HardwareModel.LampSwitchMode.LAMPKEYS)
            {
                LampKeysSwitchChanged += handler;
            }
        }

        void EventReceived(int cmd, string parm)
        {
            string[] token = Tools.Split(parm, " ");
            // EventReceived for Default Stand
            if(!NativeMicroscope.Pioneer)
            {
                // Payloads with fewer than two tokens raise nothing. For "1 2", the lamp event
                // gets 1 and the keys event gets 2; handlers receive a null sender.
                if(token.Length >= 2)
                {
                    int currentLamp = int.Parse(token[0]);
                    int currentKeys = int.Parse(token[1]);

                    if(LampSwitchChanged != null)
                    {
                        LampSwitchChanged(null, currentLamp);
                    }
                    if(LampKeysSwitchChanged != null)
                    {
                        LampKeysSwitchChanged(null, currentKeys);
                    }
                }
            }
                // EventReceived for PIONEER Stand
            else
            {
                if(token.Length >= 1)
                {
                    // On Pioneer the single position is sent to both events, so lamp and keys
                    // subscribers see the same number.
                    int pos = int.Parse(token[0]);

                    if(LampSwitchChanged != null)
                    {
                        LampSwitchChanged(null, pos);
                    }
                    if(LampKeysSwitchChanged != null)
                    {
                        LampKeysSwitchChanged(null, pos);
                    }
                }
            }
        }
    
    }
}
