
/*
 * Event data that adds a pin direction to the bank and pin held by its base class.
 */
namespace TelneVo.Cmod
{
public class CmodCommGPIODirEventArgs : CmodCommGPIOEventArgs
{
  public PinDir Dir { get; private set; }

  public CmodCommGPIODirEventArgs(uint bank, uint pin, PinDir dir) : base(bank, pin)
  {
	this.Dir = dir;
  }
}

}
