namespace TelneVo.Cmod
{
    public enum PinDir
    {
        Input = 0,
        Output,
    }

    public enum PinState
    {
        Low = 0,
        High = 1,
    }

    /// <summary>
    /// A GPIO pin of the command module, by its ID; State holds the level last read.
    /// </summary>
    public class PinInfo
    {
        public int ID { get; private set; }
        public PinState State { get; private set; }

        public PinInfo(int id)
        {
            this.ID = id;
        }

        /// <summary>
        /// With refresh the level is read from the command module, else the last one is given.
        /// </summary>
        public PinState Read(CmodComm cmodcomm, bool refresh)
        {
            if (refresh)
                this.State = (PinState)cmodcomm.Lib.PinRead(this.ID);
            return this.State;
        }
    }
}
