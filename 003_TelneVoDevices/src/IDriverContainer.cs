namespace TelneVo.Devices
{
    public interface IDriverContainer
    {
        //to be inheirted
        Driver Driver {
            get;
        }
    }
}
