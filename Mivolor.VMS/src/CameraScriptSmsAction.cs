/*
 * Script action that sends an SMS through a serial port. It stores the phone number, the message
 * and the port settings: name, baud rate, data bits, parity and stop bits. Prepare returns a clone
 * with script variables substituted into the message only, so the phone number and port settings
 * are used exactly as stored.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptSmsAction : CameraScriptAction
    {
        public override CameraScriptActionType Type => CameraScriptActionType.SendSms;

        private string _phoneNumber = string.Empty;
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value ?? string.Empty; }
        }

        private string _message = string.Empty;
        public string Message
        {
            get { return _message; }
            set { _message = value ?? string.Empty; }
        }

        private string _portName = string.Empty;
        public string PortName
        {
            get { return _portName; }
            set { _portName = value ?? string.Empty; }
        }

        /// <summary>
        /// Port defaults are 9600 baud, 8 data bits, no parity and one stop bit; these setters
        /// store any value without range checks.
        /// </summary>
        private int _portBaudRate = 9600;
        public int PortBaudRate
        {
            get { return _portBaudRate; }
            set { _portBaudRate = value; }
        }

        private int _portDataBits = 8;
        public int PortDataBits
        {
            get { return _portDataBits; }
            set { _portDataBits = value; }
        }

        private Parity _portParity = Parity.None;
        public Parity PortParity
        {
            get { return _portParity; }
            set { _portParity = value; }
        }

        private StopBits _portStopBits = StopBits.One;
        public StopBits PortStopBits
        {
            get { return _portStopBits; }
            set { _portStopBits = value; }
        }

        public CameraScriptSmsAction() { }

        protected CameraScriptSmsAction(CameraScriptSmsAction action) : base(action)
        {
            PhoneNumber = action.PhoneNumber;
            Message = action.Message;
            PortName = action.PortName;
            PortBaudRate = action.PortBaudRate;
            PortDataBits = action.PortDataBits;
            PortParity = action.PortParity;
            PortStopBits = action.PortStopBits;
        }

        public override object Clone() => new CameraScriptSmsAction(this);

        /// <summary>
        /// After base equality, the phone number, message and every port setting must match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptSmsAction action = (CameraScriptSmsAction)obj;
            return
                PhoneNumber == action.PhoneNumber
                && Message == action.Message
                && PortName == action.PortName
                && PortBaudRate == action.PortBaudRate
                && PortDataBits == action.PortDataBits
                && PortParity == action.PortParity
                && PortStopBits == action.PortStopBits;
        }

        public override int GetHashCode() => base.GetHashCode();

        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            // Cloning first leaves the placeholders in the stored message for later runs.
            CameraScriptSmsAction action = (CameraScriptSmsAction)Clone();
            action.Message = ReplaceVariablesWithValues(action.Message, variables);
            return action;
        }

        /// <summary>
        /// Phone number and message joined by one space.
        /// </summary>
        public override string GetUserParamsDescription() => string.Format("{0} {1}", PhoneNumber, Message);
    }
}
