using System.Reflection;
using FTD2XX_NET;
using MAX17320;

namespace Tests.MAX17320
{
    /// <summary>
    /// The adapter channel opens once a process (MAXUSBInterfaceRevB.Close leaves it open), so the
    /// tests share it and put a fresh simulated chip on its bus. Wizard internals are reached
    /// through reflection.
    /// </summary>
    static class Rig
    {
        private static MAXUSBInterfaceRevB adapter;

        public static MAXUSBInterfaceRevB FreshChip(bool permanentFail = false)
        {
            FTDI.Chip = new SimulatedMax17320(permanentFail);
            if (adapter == null)
            {
                adapter = new MAXUSBInterfaceRevB();
                adapter.Scan();
            }
            return adapter;
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }
    }
}
