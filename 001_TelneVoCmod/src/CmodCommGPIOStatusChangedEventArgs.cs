/*
 * Event data carrying one PinInfo value for a GPIO status change, set once when the object is
 * constructed.
 */
using System;

namespace TelneVo.Cmod
{
    public class CmodCommGPIOStatusChangedEventArgs : EventArgs
    {
        public PinInfo PinInfo { get; private set; }

        public CmodCommGPIOStatusChangedEventArgs(PinInfo pinInfo)
        {
            this.PinInfo = pinInfo;
        }
    }
}
